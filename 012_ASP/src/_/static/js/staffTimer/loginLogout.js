// The stamp clock's sign-in and sign-out (ctrl/StaffTimer).
