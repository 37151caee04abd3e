// Helpers for the tests that run against the demo site as 002_WebMenuDemo/serve serves it.
const base = `http://127.0.0.1:${process.env.WEBMENU_PORT || 8080}/`;

async function get(path) {
	const res = await fetch(base + path);
	return { status: res.status, url: res.url, html: await res.text() };
}

// Posts the page's form back with its hidden fields, the given fields on top.
async function post(page, fields) {
	const body = new URLSearchParams();
	for (const tag of page.html.match(/<input[^>]*type="hidden"[^>]*>/g) || []) {
		const name = /name="([^"]*)"/.exec(tag)[1];
		const value = (/value="([^"]*)"/.exec(tag) || [, ''])[1].replace(/&amp;/g, '&');
		body.set(name, value);
	}
	for (const [k, v] of Object.entries(fields)) body.set(k, v);
	const res = await fetch(base + page.path, { method: 'POST', body });
	return { path: page.path, status: res.status, html: await res.text() };
}

async function open(path) {
	return { path, ...(await get(path)) };
}

// A postback of a click on the item whose client id is itemId.
function click(page, itemId) {
	return post(page, { __EVENTTARGET: 'WebMenu1', __EVENTARGUMENT: itemId });
}

function texts(html) {
	return [...html.matchAll(/<nobr>([^<]*)<\/nobr>/g)].map((m) => m[1]);
}

module.exports = { base, get, post, open, click, texts };
