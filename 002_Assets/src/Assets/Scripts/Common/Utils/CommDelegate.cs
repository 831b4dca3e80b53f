public class CommDelegate
{
	public delegate void FuncVoid();
}
