// Stand-in for the jQuery plugin jquery.contextmenu2, which the npm registry does not serve: the one member the
// project's script calls. $(selector).contextMenu(menu, onShow) shows the menu element (hidden until then) at the
// pointer when an element of the selector, also one added later, is clicked with either button; onShow(event) runs
// first with the element as this, and returning false keeps the menu closed. A click elsewhere closes it.
(function ($) {
    $.fn.contextMenu = function (menu, onShow) {
        $(document).on('click contextmenu', this.selector, function (e) {
            if (onShow && onShow.call(this, e) === false) return;
            $(menu).css({ position: 'absolute', left: e.pageX, top: e.pageY, zIndex: 1000 }).show();
            return false;
        });
        $(document).on('click', function () { $(menu).hide(); });
        return this;
    };
})(jQuery);
