/// <summary>
/// Named choices used across the game: phase, controlled character, UI animation, side, condition
/// and store channel.
/// </summary>
public enum EGameState
{
    Menu,
    Game,
    GameOver
}

public enum ECtrlType
{
    Son,
    Dad
}

public enum EUIAnimationState
{
    Move,
    Down
}

public enum EAdjustPosition
{
    TOP,
    BOTTOM,
    LEFT,
    RIGHT
}

public enum EContitionType
{
    AND,
    OR,
    NOT
}

public enum EChannelType
{
    GooglePlay,
    Other
}
