// Stand-in for the GoKit tween library (GoEaseType): the curves a tween can follow.
public enum GoEaseType
{
	Linear,
	QuadOut,
}
