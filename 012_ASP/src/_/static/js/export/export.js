// File exports of the report screens.
