using System.Collections;

public class GameScoreState : GameBaseState
{
	private IEnumerator _shot;

	public override void Begin()
	{
		Player shooter = session.GetPlayerWithBall();
		shooter.action = PlayerBase.State.SHOOT;

		_shot = Shoot(shooter);
	}

	public override void Update()
	{
		_shot.MoveNext();
	}

	private IEnumerator Shoot(Player pShooter)
	{
		IEnumerator step = pShooter.EnumerableStep();

		while (step.MoveNext())
		{
			yield return null;
		}

		// no animation event calls the shooter back here: kick the ball as his OnGoal would
		session.ball.Step(null);

		session.goalkeeper.action = PlayerBase.State.SHOOT;
		session.goalkeeper.Step(null);

		session.OnGameScore();

		ChangeState(new GameOverState());
	}
}
