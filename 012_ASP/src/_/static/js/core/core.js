// The site's shared script (bundled by js.aspx): page methods and the shift that a context menu was opened on.

// Calls a page method (a [WebMethod] of an .aspx page) as ASP.NET AJAX does: the arguments posted as JSON to
// Page.aspx/Method; done gets the answer's "d", fail the request (without fail, a message says that it failed).
function PageMethod(url, args, done, fail) {
    return $.ajax({ type: 'POST', url: url, data: JSON.stringify(args || {}), contentType: 'application/json; charset=utf-8', dataType: 'json' })
        .done(function (r) { if (done) done(r.d); })
        .fail(function (x) { if (fail) fail(x); else alert('Något gick fel (' + x.status + '). Ladda om sidan och prova igen.'); });
}

// The shift (and its user, day and schema) whose context menu is open; the schedule sets it, the menu's Open* functions read it.
var CurrentEvent = { id: '', userId: '', date: '', schemaId: '' };
