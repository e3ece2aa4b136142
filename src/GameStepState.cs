using System.Collections;
using RenvaTra.ChainReaction;

public class GameStepState : GameBaseState
{
	private ChainReaction _chain = new ChainReaction();
	private bool _chainDone = true;
	private IEnumerator _step;

	public override void Begin()
	{
		session.Step();

		_step = Step();
	}

	// runs what is queued on the chain; the step goes on once all of it is done
	public override void Update()
	{
		session.CheckForFutureInput();

		_chain.Update();

		if (_chainDone)
		{
			_step.MoveNext();
		}
	}

	private IEnumerator Step()
	{
		foreach (Player player in session.players)
		{
			IEnumerator playerStep = player.EnumerableStep();

			while (playerStep.MoveNext())
			{
				if (playerStep.Current != null)
				{
					_chain.Add((IChainReactionEvent)playerStep.Current);
				}

				yield return WaitForChain();
			}
		}

		foreach (Opponent opponent in session.opponents)
		{
			opponent.Step(null);
			opponent.EnumerableStep(_chain);

			yield return WaitForChain();
		}

		Player controller = session.GetPlayerWithBall();

		foreach (Opponent opponent in session.opponents)
		{
			if (opponent.node == controller.node)
			{
				controller.RecieveTackle();
				session.levelFail = true;
				ChangeState(new GameOverState());
				yield break;
			}
		}

		ChangeState(new GameInteractState());
	}

	// marks the end of what is queued, so that the step waits until the chain has run it
	private object WaitForChain()
	{
		_chainDone = false;
		_chain.AddAction(() =>
		{
			_chainDone = true;
		});

		return null;
	}
}
