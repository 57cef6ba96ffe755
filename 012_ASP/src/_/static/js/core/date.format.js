// Date formatting of the screens' script.
