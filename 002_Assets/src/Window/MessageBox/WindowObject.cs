public class WindowObject {
	public string title;
	public string content;
	public ButtonClickEvent clickedCancel;
}
