// A jQuery UI autocomplete shown as a combo box (the select boxes of users and customers).
