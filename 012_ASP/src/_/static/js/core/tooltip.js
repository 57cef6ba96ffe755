// Tooltips of the site's screens.
