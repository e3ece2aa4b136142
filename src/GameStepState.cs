using System.Collections;
using RenvaTra.ChainReaction;

public class GameStepState : GameBaseState
{
	private ChainReaction _chain = new ChainReaction();
	private bool _chainDone;
	private IEnumerator _step;

	public override void Begin()
	{
		session.Step();

		_step = Step();
	}

	public override void Update()
	{
		session.CheckForFutureInput();

		_step.MoveNext();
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

				IEnumerator run = RunChain();
				while (run.MoveNext())
				{
					yield return null;
				}
			}
		}

		foreach (Opponent opponent in session.opponents)
		{
			opponent.Step(null);
			opponent.EnumerableStep(_chain);

			IEnumerator run = RunChain();
			while (run.MoveNext())
			{
				yield return null;
			}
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

	// waits a frame, then runs the chain until all of it is done
	private IEnumerator RunChain()
	{
		_chainDone = false;
		_chain.AddAction(() =>
		{
			_chainDone = true;
		});

		while (!_chainDone)
		{
			yield return null;
			_chain.Update();
		}
	}
}
