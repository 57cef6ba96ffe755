// Cookies the screens' script reads and writes.
