// WebMenu client script. The server renders each menu as HTML and then calls, in order:
// wmAddMenu (the menu), wmAddPanel (each panel), wmAddItem (each item), wmContextMenu (context
// menu), wmPreload (preload). The HTML calls the handlers wmPanelOver/wmPanelOut (panel),
// wmItemOver/wmItemOut/wmItemDown/wmItemUp (item) and wmScrollOver/wmScrollOut/wmScrollDown
// (scroll buttons). Ids hold "|", so elements are looked up by id only.
var wmMenus = {}, wmPanels = {}, wmItems = {}, wmLastMenu = null;
var wmStyles = [["Item", "ItemFocus", "ItemClick", "ItemDisabled"],
	["SelectedItem", "SelectedItemFocus", "SelectedItemClick", "ItemDisabled"]];
// AniTimeScale: Linear, ExpoAccelerate, ExpoDecelerate, QuadAccelerate, QuadDecelerate
var wmScales = [
	function (p) { return p; },
	function (p) { return p == 0 ? 0 : Math.pow(2, 10 * (p - 1)); },
	function (p) { return p == 1 ? 1 : 1 - Math.pow(2, -10 * p); },
	function (p) { return p * p; },
	function (p) { return 1 - (1 - p) * (1 - p); }
];

function wmEl(id) { return document.getElementById(id); }

function wmUrl(menu, url) {
	return url && url.indexOf("~/") == 0 ? menu.clientPath + url.substring(2) : url;
}

function wmCall(item, index) {
	var name = item.events ? item.events[index] : "";
	if (name && typeof window[name] == "function")
		return window[name](item.events[0]);
}

// loads the style sheet at url
function wmLoadStyleSheet(url) {
	var link = document.createElement("link");
	link.rel = "stylesheet";
	link.type = "text/css";
	link.href = url;
	(document.getElementsByTagName("head")[0] || document.body).appendChild(link);
}

// the menu
function wmAddMenu(menuId, clientPath, closeDelay, scrollStep, rtl, autoPostBack, overlay) {
	var menu = wmLastMenu = wmMenus[menuId] = {
		id: menuId, clientPath: clientPath, closeDelay: closeDelay, scrollStep: scrollStep,
		rtl: rtl == 1, autoPostBack: autoPostBack == 1, overlay: overlay == 1, panels: [], timer: null
	};
	var data = wmEl(menuId + "_Data"), form = data ? data.form : null;
	if (form) {
		// __doPostBack and every submit button call onsubmit first.
		var before = form.onsubmit;
		form.onsubmit = function () {
			data.value = wmPostData(menu);
			return before ? before.apply(this, arguments) : true;
		};
	}
}

// one menu panel; the root's id is the menu's, a child's is its item's id plus "|"
function wmAddPanel(submenuId, menuId, itemFlow, showScrollBar, location, aniType, aniDirection, aniDuration,
	aniTimeScale, state, toggleType, toggleImages, cssClass, onClickClose, isContextMenu) {
	var menu = wmMenus[menuId], h2 = wmEl(submenuId + "_h2");
	var panel = wmPanels[submenuId] = {
		id: submenuId, menu: menu, horizontal: itemFlow == 1,
		location: location, aniType: aniType, aniDirection: aniDirection, aniDuration: aniDuration,
		aniTimeScale: aniTimeScale, open: state != 22, toggleType: toggleType, toggleImages: toggleImages,
		onClickClose: onClickClose == 1, isContextMenu: isContextMenu == 1, items: [], openItem: null,
		h2: h2, outer: h2.parentNode, content: h2.firstChild
	};
	menu.panels.push(panel);
	if (panel.open)
		wmUpdateScroll(panel);
}

// one item
function wmAddItem(itemId, submenuId, childSubmenuId, value, postBack, flags, events, styles, images, rightImages, navigation) {
	var panel = wmPanels[submenuId], el = wmEl(itemId);
	var item = wmItems[itemId] = {
		id: itemId, panel: panel, child: childSubmenuId, postBack: postBack == 1,
		checked: flags ? flags[0] == 1 : false, disabled: flags ? flags[1] == 1 : false,
		selected: flags ? flags[2] == 1 : false, events: events, styles: styles,
		images: images, rightImages: rightImages, navigation: navigation, el: el
	};
	panel.items.push(item);
	var cells = el.rows[0].cells;
	item.leftImage = cells[0].getElementsByTagName("img")[0];
	item.rightImage = cells.length > 1 ? cells[cells.length - 1].getElementsByTagName("img")[0] : null;
}

// the menu built last is a context menu: its root shows at the mouse on the page's context-menu event
function wmContextMenu() {
	var menu = wmLastMenu, root = wmPanels[menu.id];
	document.oncontextmenu = function (e) {
		e = e || window.event;
		wmCloseAll(menu);
		var at = wmPageXY(root.outer.offsetParent);
		root.outer.style.left = (e.pageX - at.x) + "px";
		root.outer.style.top = (e.pageY - at.y) + "px";
		wmShow(root, true);
		return false;
	};
	document.onmousedown = function (e) {
		e = e || window.event;
		if (root.open && !wmInMenu(menu, e.target || e.srcElement))
			wmCloseAll(menu);
	};
}

// preloads the urls and the items' state images
function wmPreload(menuId, urls) {
	var menu = wmMenus[menuId], box = wmEl(menuId + "_IM"), all = (urls || []).slice(0);
	for (var i = 0; i < menu.panels.length; i++) {
		var panel = menu.panels[i];
		all = all.concat(panel.toggleImages || []);
		for (var j = 0; j < panel.items.length; j++)
			all = all.concat(panel.items[j].images || [], panel.items[j].rightImages || []);
	}
	for (var k = 0; k < all.length; k++) {
		if (!all[k])
			continue;
		var img = document.createElement("img");
		img.src = wmUrl(menu, all[k]);
		box.appendChild(img);
	}
}

// the panel: mouse in keeps the menu open, mouse out closes its submenus after closeDelay
function wmPanelOver(el, e) {
	var menu = wmPanels[el.id.slice(0, -3)].menu;
	clearTimeout(menu.timer);
}

function wmPanelOut(el, e) {
	var menu = wmPanels[el.id.slice(0, -3)].menu;
	e = e || window.event;
	if (wmInMenu(menu, e.relatedTarget || e.toElement))
		return;
	clearTimeout(menu.timer);
	menu.timer = setTimeout(function () { wmCloseAll(menu); }, menu.closeDelay);
}

// the item: mouse over and out
function wmItemOver(el, e) {
	var item = wmItems[el.id], panel = item.panel;
	e = e || window.event;
	if (wmFrom(el, e.relatedTarget || e.fromElement))
		return;
	wmPaint(item, 1);
	if (panel.openItem && panel.openItem != item)
		wmHide(wmPanels[panel.openItem.child]);
	if (item.child && !item.disabled)
		wmOpen(wmPanels[item.child], item);
	wmCall(item, 3);
}

function wmItemOut(el, e) {
	var item = wmItems[el.id];
	e = e || window.event;
	if (wmFrom(el, e.relatedTarget || e.toElement))
		return;
	wmPaint(item, 0);
	wmCall(item, 4);
}

// the item: mouse down and up, the click
function wmItemDown(el, e) {
	wmPaint(wmItems[el.id], 2);
}

function wmItemUp(el, e) {
	var item = wmItems[el.id], panel = item.panel, menu = panel.menu;
	if (item.disabled || wmCall(item, 1) === false)
		return;
	if (panel.toggleType == 1)
		item.checked = !item.checked;
	// the item and the items whose submenus lead to it are selected, all others not: this is
	// also the radio selection within the item's panel
	for (var p = 0; p < menu.panels.length; p++)
		for (var j = 0; j < menu.panels[p].items.length; j++)
			menu.panels[p].items[j].selected = false;
	for (var up = item; up; up = up.panel.parentItem)
		up.selected = true;
	for (p = 0; p < menu.panels.length; p++)
		for (j = 0; j < menu.panels[p].items.length; j++)
			wmPaint(menu.panels[p].items[j], menu.panels[p].items[j] == item ? 1 : 0);
	if (item.navigation) {
		var url = wmUrl(menu, item.navigation[0]), target = item.navigation[1];
		if (target && target != "_self")
			window.open(url, target);
		else
			window.location.href = url;
	}
	if (menu.autoPostBack || item.postBack)
		__doPostBack(menu.id, item.id);
	wmCall(item, 2);
	if (panel.onClickClose)
		wmCloseAll(menu);
}

// the scroll buttons: dir 0 up, 1 down; hover scrolls, a pressed button scrolls faster
function wmScrollOver(el, e, dir) {
	var panel = wmPanels[el.id.slice(0, -3)];
	wmScroll(panel, dir, panel.menu.scrollStep);
}

function wmScrollOut(el, e, dir) {
	clearInterval(wmPanels[el.id.slice(0, -3)].scrolling);
}

function wmScrollDown(el, e, dir) {
	var panel = wmPanels[el.id.slice(0, -3)];
	wmScroll(panel, dir, panel.menu.scrollStep * 4);
	document.onmouseup = function () {
		document.onmouseup = null;
		wmScroll(panel, dir, panel.menu.scrollStep);
	};
}

function wmScroll(panel, dir, step) {
	clearInterval(panel.scrolling);
	panel.scrolling = setInterval(function () {
		var min = panel.h2.clientHeight - panel.content.offsetHeight;
		var top = (parseInt(panel.content.style.top, 10) || 0) + (dir == 1 ? -step : step);
		panel.content.style.top = Math.max(min, Math.min(0, top)) + "px";
	}, 10);
}

// shows the scroll buttons while the panel's content overflows
function wmUpdateScroll(panel) {
	var up = wmEl(panel.id + "_s1"), down = wmEl(panel.id + "_s2");
	if (!up)
		return;
	var show = panel.content.offsetHeight > panel.h2.clientHeight ? "block" : "none";
	up.style.display = down.style.display = show;
	down.style.top = (panel.h2.offsetHeight - down.offsetHeight) + "px";
}

// class and images of an item in a state: 0 default, 1 focus, 2 click
function wmPaint(item, state) {
	var styles = item.styles || wmStyles[item.selected ? 1 : 0];
	item.el.className = styles[item.disabled ? 3 : state];
	if (item.disabled)
		state = 3;
	var toggle = item.panel.toggleType, on = toggle == 1 ? item.checked : item.selected;
	if (toggle != 0 && item.panel.toggleImages)
		wmImage(item, item.leftImage, item.panel.toggleImages[item.disabled ? 2 : on ? 0 : 1]);
	else if (item.images)
		wmImage(item, item.leftImage, item.images[state] || item.images[0]);
	if (item.rightImages)
		wmImage(item, item.rightImage, item.rightImages[state] || item.rightImages[0]);
}

function wmImage(item, img, url) {
	if (img && url)
		img.src = wmUrl(item.panel.menu, url);
}

function wmFrom(el, other) {
	return other && el.contains(other);
}

function wmInMenu(menu, el) {
	for (var i = 0; i < menu.panels.length; i++)
		if (menu.panels[i].open && wmFrom(menu.panels[i].outer, el))
			return true;
	return false;
}

// the page position of the box that absolute panels inside el are placed in
function wmPageXY(el) {
	if (!el || (el == document.body && window.getComputedStyle(el).position == "static"))
		return { x: 0, y: 0 };
	var r = el.getBoundingClientRect();
	return { x: r.left + window.pageXOffset + el.clientLeft, y: r.top + window.pageYOffset + el.clientTop };
}

// opens panel beside item where location and the parent's flow say, right-to-left mirrored
function wmOpen(panel, item) {
	if (panel.open)
		return;
	var menu = panel.menu, parent = item.panel, outer = panel.outer;
	panel.parentItem = item;
	parent.openItem = item;
	wmShow(panel, false);
	var box = item.el.getBoundingClientRect(), at = wmPageXY(outer.offsetParent);
	var left = box.left + window.pageXOffset - at.x, top = box.top + window.pageYOffset - at.y;
	var width = outer.offsetWidth, height = outer.offsetHeight;
	var location = panel.location;
	if (location == 0)
		location = parent.horizontal ? 4 : 1;
	if (menu.rtl && (location == 1 || location == 2))
		location = 3 - location;
	if (location == 1 && panel.location == 0 && box.right + width > document.documentElement.clientWidth)
		location = 2;
	if (location == 1)
		left += box.width;
	else if (location == 2)
		left -= width;
	else if (location == 3)
		top -= height;
	else
		top += box.height;
	if (menu.rtl && (location == 3 || location == 4))
		left += box.width - width;
	outer.style.left = left + "px";
	outer.style.top = top + "px";
	wmShim(panel);
	wmSlide(panel, location);
}

function wmShow(panel, updateShim) {
	panel.open = true;
	panel.outer.style.display = panel.h2.style.display = panel.content.style.display = "block";
	wmUpdateScroll(panel);
	if (updateShim)
		wmShim(panel);
}

// slides the panel's content in from the side aniDirection names, on the aniTimeScale curve
function wmSlide(panel, location) {
	var h2 = panel.h2, direction = panel.aniDirection;
	clearInterval(panel.sliding);
	h2.style.left = h2.style.top = "0px";
	if (panel.aniType != 1 || panel.aniDuration <= 0)
		return;
	if (direction == 0)
		direction = [3, 3, 4, 2, 1][location];
	else if (panel.menu.rtl && direction >= 3)
		direction = 7 - direction;
	var prop = direction <= 2 ? "top" : "left";
	var size = direction <= 2 ? h2.offsetHeight : h2.offsetWidth;
	var from = direction == 1 || direction == 3 ? -size : size;
	var start = new Date().getTime(), scale = wmScales[panel.aniTimeScale] || wmScales[0];
	var step = function () {
		var p = Math.min(1, (new Date().getTime() - start) / panel.aniDuration);
		h2.style[prop] = Math.round(from * (1 - scale(p))) + "px";
		if (p >= 1)
			clearInterval(panel.sliding);
	};
	step();
	panel.sliding = setInterval(step, 15);
}

// with overlay, an iframe under the open panel keeps it above windowed elements of the page
function wmShim(panel) {
	if (!panel.menu.overlay)
		return;
	var shim = panel.shim, outer = panel.outer;
	if (!shim) {
		shim = panel.shim = document.createElement("iframe");
		shim.src = "about:blank";
		shim.frameBorder = "0";
		shim.style.position = "absolute";
		shim.style.border = "0";
		outer.parentNode.insertBefore(shim, outer);
	}
	shim.style.zIndex = outer.style.zIndex;
	shim.style.left = outer.offsetLeft + "px";
	shim.style.top = outer.offsetTop + "px";
	shim.style.width = outer.offsetWidth + "px";
	shim.style.height = outer.offsetHeight + "px";
	shim.style.display = "block";
}

function wmHide(panel) {
	if (!panel || !panel.open)
		return;
	if (panel.openItem)
		wmHide(wmPanels[panel.openItem.child]);
	panel.open = false;
	panel.openItem = null;
	if (panel.parentItem)
		panel.parentItem.panel.openItem = null;
	clearInterval(panel.sliding);
	clearInterval(panel.scrolling);
	panel.outer.style.display = "none";
	if (panel.shim)
		panel.shim.style.display = "none";
}

// closes every open submenu, and the root of a context menu
function wmCloseAll(menu) {
	var root = wmPanels[menu.id];
	clearTimeout(menu.timer);
	if (root.isContextMenu)
		wmHide(root);
	else if (root.openItem)
		wmHide(wmPanels[root.openItem.child]);
}

// the value of <menuId>_Data: per panel id:<submenuId>;sel:<index>;chk:<i>,<j>;off:<i>,<j>, joined by %
function wmPostData(menu) {
	var parts = [];
	for (var i = 0; i < menu.panels.length; i++) {
		var panel = menu.panels[i], sel = [], chk = [], off = [];
		for (var j = 0; j < panel.items.length; j++) {
			var item = panel.items[j];
			if (item.selected)
				sel.push(j);
			if (item.checked)
				chk.push(j);
			if (item.disabled)
				off.push(j);
		}
		var part = "id:" + panel.id;
		if (sel.length)
			part += ";sel:" + sel[0];
		if (chk.length)
			part += ";chk:" + chk.join(",");
		if (off.length)
			part += ";off:" + off.join(",");
		parts.push(part);
	}
	return parts.join("%");
}
