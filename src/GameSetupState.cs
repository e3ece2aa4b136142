/*
 * The first game state. It gathers the level's pieces from under session.root into the session,
 * prepares every figure and the ball, and gives the ball to the player nearest it. It then points
 * the camera at the grid, goal and ball, shows all figures, and moves to GameInteractState. Any
 * TOGGLE message a player sends afterwards toggles the opponents.
 */
using UnityEngine;

public class GameSetupState : GameBaseState
{
	public override void Begin()
	{
		session.players = session.root.GetComponentsInChildren<Player>();
		session.opponents = session.root.GetComponentsInChildren<Opponent>();
		session.goalkeeper = session.root.GetComponentInChildren<Goalkeeper>();
		session.ball = session.root.GetComponentInChildren<Ball>();
		session.goal = session.root.GetComponentInChildren<Goal>();
		session.interactablePlayers = session.players;
		session.interactableNodes = session.root.GetComponentsInChildren<GridNode>();

		// Every PlayerBase under the root gets the ball reference before its Prepare runs.
		foreach (PlayerBase player in session.root.GetComponentsInChildren<PlayerBase>())
		{
			player.ballReference = session.ball;
			player.Prepare();
		}

		// The controller is set before the ball's Prepare. The ball is then moved to that player's
		// ball position.
		Player controller = session.GetPlayerClosestToBall(session.players);
		session.ball.SetController(controller);
		session.ball.Prepare();
		session.ball.Move(controller.ballPosition);

		session.camera.gridNodes = session.interactableNodes;
		session.camera.goal = session.goal;
		session.camera.ball = session.ball;
		session.camera.arenaInteraction = Object.FindObjectOfType<ArenaInteraction>();
		session.camera.StartGame();

		foreach (Player player in session.players)
		{
			player.OnMessage = OnMessage;
			player.Show();
		}

		foreach (Opponent opponent in session.opponents)
		{
			opponent.Show();
		}

		session.goalkeeper.Show();

		ChangeState(new GameInteractState());
	}

	private void OnMessage(Player.Message pMessage)
	{
		if (pMessage == Player.Message.TOGGLE)
		{
			session.OpponentToggle();
		}
	}
}
