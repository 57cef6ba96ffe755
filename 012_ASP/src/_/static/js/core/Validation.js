// Checks of form fields before a post or a page-method call.
