// The demo site's pages over HTTP, one job a page.
const test = require('node:test');
const assert = require('node:assert');
const { get, post, open, click, texts } = require('./site');

test('the root page redirects to the Office 2003 page', async () => {
	const page = await get('');
	assert.strictEqual(page.status, 200);
	assert.match(page.url, /demo\/WebDemoWM\/1_Design\/Office2003\/Office2003\.aspx$/);
	assert.ok(texts(page.html).includes('Server Event'));
});

test('ServerEvent shows the clicked item with its path', async () => {
	const page = await click(await open('ServerEvent.aspx'), 'WebMenu1|0|1');
	assert.match(page.html, /<b>File<\/b>&nbsp;>&nbsp;<\/span><span style='color: #009933'><b>Save<\/b>/);
	const disabled = await post(await open('ServerEvent.aspx'), { __EVENTTARGET: 'WebMenu1', __EVENTARGUMENT: 'WebMenu1|0|1', WebMenu1_Data: 'id:WebMenu1|0|;off:1' });
	assert.doesNotMatch(disabled.html, /<b>Save<\/b>/);
});

test('AddRemoveDisable keeps added, removed and disabled items across postbacks', async () => {
	let page = await click(await open('AddRemoveDisable.aspx'), 'WebMenu1|0|0');
	page = await click(page, 'WebMenu1|1|0');
	page = await click(page, 'WebMenu1|2|0');
	page = await post(page, {});
	const items = texts(page.html);
	assert.deepStrictEqual(items.slice(3), ['Apple', 'Banana', 'New Apple', 'Damson', 'Elder', 'Fig', 'Grape']);
	assert.match(page.html, /wmAddItem\('WebMenu1\|2\|0','WebMenu1\|2\|','','',0,new Array\(0,1,/);
	assert.match(page.html, /<table id="WebMenu1\|2\|0"[^>]*class="ItemDisabled"/);
});

test('LoadFromXml renders the items of MenuLayout.xml', async () => {
	const page = await open('LoadFromXml.aspx');
	assert.deepStrictEqual(texts(page.html), ['Home', 'Demos', 'About', 'Server Event', 'Run-Time Creation', 'More', 'Item Flow', 'Animation', 'Version 1.2']);
	assert.match(page.html, /wmAddPanel\('WebMenu1','WebMenu1',1,/);
	assert.deepStrictEqual(texts((await post(page, {})).html), texts(page.html));
});

test('RunTimeCreate renders the date and time items', async () => {
	const now = new Date();
	const items = texts((await open('RunTimeCreate.aspx')).html);
	assert.deepStrictEqual(items.slice(0, 2), ['Current Date', 'Current Time']);
	assert.ok(items.includes('Year : ' + now.getFullYear()));
	assert.ok(items.some((t) => t.startsWith('Second : ')));
});

test('Animation applies a duration and refuses a non-number', async () => {
	const page = await open('Animation.aspx');
	const form = { cbApply: 'Apply', ddlAniType: 'None', ddlAniTimeScale: 'QuadDecelerate' };
	const applied = await post(page, { ...form, tbxAniDuration: '250' });
	assert.match(applied.html, /wmAddPanel\('WebMenu1\|0\|','WebMenu1',0,0,0,0,0,250,4,/);
	assert.match(applied.html, /wmAddPanel\('WebMenu1\|0\|0\|','WebMenu1',0,0,0,0,0,250,4,/);
	const refused = await post(page, { ...form, tbxAniDuration: 'soon' });
	assert.strictEqual(refused.status, 200);
	assert.match(refused.html, /wmAddPanel\('WebMenu1\|0\|','WebMenu1',0,0,0,1,0,600,0,/);
});

test('ExpandDirection, ItemFlow and SubMenuLocation change the rendered menu', async () => {
	const direction = await post(await open('ExpandDirection.aspx'), { __EVENTTARGET: 'rbExpandDirection$3', rbExpandDirection: 'LeftToRight' });
	assert.match(direction.html, /wmAddPanel\('WebMenu1\|0\|','WebMenu1',0,0,0,1,3,/);
	const location = await post(await open('SubMenuLocation.aspx'), { __EVENTTARGET: 'rbLocation$3', rbLocation: 'Up' });
	assert.match(location.html, /wmAddPanel\('WebMenu1\|0\|','WebMenu1',0,0,3,1,2,/);
	const flow = await post(await open('ItemFlow.aspx'), { __EVENTTARGET: 'rblItemFlow$1', rblItemFlow: 'Horizontal' });
	assert.match(flow.html, /wmAddPanel\('WebMenu1','WebMenu1',1,/);
	assert.match(flow.html, /<table id="WebMenu1" cellpadding="0" cellspacing="2px"><tr><td>/);
});
