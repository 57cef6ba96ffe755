// The guided tours of the screens (intro.js).
