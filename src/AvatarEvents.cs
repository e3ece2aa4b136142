/// <summary>
/// Holds the string names of avatar animation events that players, opponents and the goalkeeper
/// pass to their appearances through TriggerEvent. Movement, passing, shooting, goalie throws,
/// cheering, falling and spawning each have one. GameOverState passes some of these same strings as
/// literals, so a renamed value must also change there.
/// </summary>
public class AvatarEvents 
{
    public const string MOVE = "Move";
    public const string SHOOT = "Shoot";
    public const string PASS_SHORT = "PassShort";
    public const string PASS_LONG = "PassLong";
    public const string GOALIE_THROW_LEFT = "GoalieThrowLeft";
    public const string GOALIE_THROW_RIGHT = "GoalieThrowRight";
    public const string CHEERING_GOAL = "CheeringGoal";
    public const string CHEERING_TEAM = "CheeringTeam";
    public const string CHEERING_VOLT = "CheeringVolt";
    public const string CHEERING_JUMP = "CheeringJump";
    public const string CHEERING_TWIST = "CheeringTwist";
    public const string MOVE_TACKLE = "MoveTackle";
    public const string FALL = "Fall";
    public const string CRY_BABY = "CryBaby";
    public const string CHEERING_WINNER = "CheeringWinner";
    public const string SPAWN = "Spawn";
    public const string IMMEDIATE_SPAWN = "ImmediateSpawn";
    public const string GOALIE_IDLE = "GoalieIdle";
    public const string ABSOLVE = "Absolve";
}
