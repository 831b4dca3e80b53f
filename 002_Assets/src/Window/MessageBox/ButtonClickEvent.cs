public delegate void ButtonClickEvent();
