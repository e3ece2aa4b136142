/// <summary>
/// An agent that takes one step; the argument is a completion callback.
/// </summary>
public interface IStepAgent
{
	void Step(System.Action pOnComplete);
}
