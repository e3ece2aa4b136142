// PlayerBase imports RenvaTra and names InCommon.OperationResultHandler (Unity's old compiler let that through)
global using InCommon = RenvaTra.InCommon;

namespace RenvaTra.InCommon
{
	public delegate void OperationResultHandler(OperationResultMessage pMessage);

	public class OperationResultMessage
	{
		public UnityEngine.Object source;
		public string message;
	}
}
