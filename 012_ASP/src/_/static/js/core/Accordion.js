// The left accordion menu (ctrl/menu/ctrlAccordionMenu).
