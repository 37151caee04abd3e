// The client script in Chromium, against the demo site and the tests' own page tests/Features.aspx.
const test = require('node:test');
const assert = require('node:assert');
const { chromium } = require('playwright-core');
const { base } = require('./site');

let browser, page;
test.before(async () => {
	browser = await chromium.launch({
		executablePath: '/usr/bin/chromium',
		args: ['--headless', '--no-sandbox', '--disable-gpu', '--disable-background-networking',
			'--disable-component-update', '--disable-sync'],
	});
});
test.after(() => browser.close());
test.beforeEach(async () => { page = await browser.newPage(); });
test.afterEach(() => page.close());

const id = (s) => `[id="${s}"]`;
const shown = (s) => page.locator(id(s)).isVisible();

test('hovering a top item opens its submenu, leaving closes it after the delay', async () => {
	await page.goto(base + 'ServerEvent.aspx');
	assert.strictEqual(await shown('WebMenu1|0|_h2'), false);
	await page.hover(id('WebMenu1|0'));
	assert.strictEqual(await shown('WebMenu1|0|_h2'), true);
	await page.waitForTimeout(700);
	const item = await page.locator(id('WebMenu1|0')).boundingBox();
	const sub = await page.locator(id('WebMenu1|0|_h2')).boundingBox();
	assert.ok(sub.x >= item.x + item.width - 1, 'the submenu opens to the right');
	await page.mouse.move(700, 500);
	assert.strictEqual(await shown('WebMenu1|0|_h2'), true);
	await page.waitForTimeout(400);
	assert.strictEqual(await shown('WebMenu1|0|_h2'), false);
});

test('a click posts back and ServerEvent shows the clicked item', async () => {
	await page.goto(base + 'ServerEvent.aspx');
	await page.hover(id('WebMenu1|0'));
	await Promise.all([page.waitForNavigation(), page.click(id('WebMenu1|0|1'))]);
	assert.match(await page.textContent('body'), /File\s*>\s*Save/);
});

test('a check-box item toggled on the client is still checked after a postback', async () => {
	await page.goto(base + 'tests/Features.aspx');
	await page.hover(id('WebMenu1|0'));
	await page.click(id('WebMenu1|0|1'));
	assert.match(await page.getAttribute(`${id('WebMenu1|0|1')} img`, 'src'), /scroll_up\.gif$/);
	await Promise.all([page.waitForNavigation(), page.click('#btnSubmit')]);
	assert.deepStrictEqual(await page.evaluate(() => [wmItems['WebMenu1|0|0'].checked, wmItems['WebMenu1|0|1'].checked]), [false, true]);
	assert.match(await page.getAttribute(`${id('WebMenu1|0|1')} img`, 'src'), /scroll_up\.gif$/);
});

test('an item with NavigateUrl goes there', async () => {
	await page.goto(base + 'tests/Features.aspx');
	await Promise.all([page.waitForNavigation(), page.click(id('WebMenu1|1'))]);
	assert.match(page.url(), /\/ServerEvent\.aspx$/);
});

test('a context menu opens at a right-click', async () => {
	await page.goto(base + 'tests/Features.aspx');
	assert.strictEqual(await shown('ContextMenu1_h2'), false);
	await page.mouse.click(400, 300, { button: 'right' });
	assert.strictEqual(await shown('ContextMenu1_h2'), true);
	const box = await page.locator(id('ContextMenu1_h2')).locator('..').boundingBox();
	assert.ok(Math.abs(box.x - 400) <= 2 && Math.abs(box.y - 300) <= 2, JSON.stringify(box));
	await page.mouse.click(700, 500);
	assert.strictEqual(await shown('ContextMenu1_h2'), false);
});

test('a scroll button moves an overflowing panel', async () => {
	await page.goto(base + 'tests/Features.aspx');
	await page.hover(id('WebMenu1|2'));
	await page.waitForTimeout(700);
	assert.strictEqual(await shown('WebMenu1|2|_s2'), true);
	const before = (await page.locator(id('WebMenu1|2|0')).boundingBox()).y;
	await page.hover(id('WebMenu1|2|_s2'));
	await page.waitForTimeout(300);
	const after = (await page.locator(id('WebMenu1|2|0')).boundingBox()).y;
	assert.ok(after < before - 10, `${before} -> ${after}`);
});

test('a page preloads its images and loads the style sheet StyleSheetPath names', async () => {
	await page.goto(base + 'AllImageMenu.aspx');
	const preloaded = await page.$$eval('[id="WebMenu1_IM"] img', (imgs) => imgs.map((i) => new URL(i.src).pathname));
	assert.deepStrictEqual(preloaded, ['/images/TopGroupBg.gif', '/images/TopItemBg.gif', '/images/TopItemFocusBg.gif', '/images/ItemBg.gif', '/images/ItemFocusBg.gif']);
	const background = await page.$eval('[id="WebMenu1_h2"]', (el) => getComputedStyle(el).backgroundColor);
	assert.strictEqual(background, 'rgb(215, 228, 245)');
});
