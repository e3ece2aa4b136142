using System.Collections;

public class GameScoreState : GameBaseState
{
	private IEnumerator _shot;

	public override void Begin()
	{
		Player shooter = session.GetPlayerWithBall();
		shooter.action = PlayerBase.State.SHOOT;

		// the shooter's animation event kicks the ball, then the goalkeeper dives and the goal counts
		shooter.OnBallShot = () =>
		{
			session.goalkeeper.action = PlayerBase.State.SHOOT;
			session.goalkeeper.Step(null);

			session.OnGameScore();

			ChangeState(new GameOverState());
		};

		_shot = shooter.EnumerableStep();
	}

	public override void Update()
	{
		_shot.MoveNext();
	}
}
