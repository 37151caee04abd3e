using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace solroRio.WebMenu
{
    internal class CryptoHelper
    {
        internal CryptoHelper() {}

        /// <summary>
        /// The contents are Base64 text, decoded by DecryptText with the key and IV from GetKeyIV.
        /// </summary>
        private static string encryptedText = "M/VkPYk/iQfCi4SGF1pOX8WuFPVEnDE2TtYKJgdm04DeOGtp3XS3q5VBYiUYUgzQhev85TLKECcV1ErV3XSfGA==";

        // Gets the Key bytes and IV bytes from a pass phrase
        private static void GetKeyIV(out byte[] KEY,out byte[] IV)
        {
            KEY=new byte[24];
			IV=new byte[8];
            string pass="0";
            
            byte[] bKey = new byte[pass.Length];
            ASCIIEncoding ae = new ASCIIEncoding();
            ae.GetBytes(pass, 0, pass.Length, bKey, 0);

            // Now get the key and IV.
            SHA256Managed sha = new SHA256Managed();
            byte[] hash = sha.ComputeHash(bKey);

            // Copy the bytes into the Key and IV
            for (int i=0;i<24;i++)
            {
                KEY[i]=hash[i];
            }

            // The IV takes hash bytes 24 to 31 and stores them at IV positions 0 to 7.
            for (int i=24;i<32; i++)
            {
                IV[i-24]=hash[i];
            }
        }

        // Decrypt the string
        internal static string DecryptText()
        {
            byte[] bKey,bIV;

		GetKeyIV(out bKey,out bIV);
         
            String toDecrypt=encryptedText;
            
            // This array is replaced by the FromBase64String result before it is read.
            byte[] toDecryptArray=new byte[toDecrypt.Length-1];
            
            MemoryStream ms= new MemoryStream();
            try
            {
                toDecryptArray=Convert.FromBase64String(toDecrypt);
          
                // Write the bytes to the memory stream.
                ms.Write(toDecryptArray,0,toDecryptArray.Length);

                // Set the stream position to the beginning of the stream.
                ms.Seek(0, SeekOrigin.Begin);

                // Create a new instance of the TripleDESCryptoServiceProvider 
                // class.
                TripleDESCryptoServiceProvider TripleDES = new TripleDESCryptoServiceProvider();

                // Create a decryptor from the key and IV.
                ICryptoTransform encryptor=TripleDES.CreateDecryptor(bKey,bIV);

                // Create a CryptoStream using the memory stream and the 
                // CSP DES key.  
                CryptoStream str=new CryptoStream(ms,encryptor,CryptoStreamMode.Read);
   
                // Create a new MemoryStream object to hold the decrypted data.
                MemoryStream decryptedStream=new MemoryStream();

                // Read the decrypted bytes from the decrypting stream
                // and place them in the MemoryStream.
                byte[] block=new byte[ms.Length -1];
                // A single Read call fills the buffer, and the buffer is one byte shorter than the
                // cipher text.
                int length=str.Read(block,0,block.Length);
                decryptedStream.Write(block,0,length);
                    
                // Convert the buffer to a string and return it.
                string decrypted = Encoding.Unicode.GetString(block);
                return decrypted;
            }
            finally
            {
                // Only the source stream is closed here; the CryptoStream and the decryptedStream
                // are left open.
                ms.Close();
             }
        }
    }
}
