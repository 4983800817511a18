using UnityEngine;

/// <summary>
/// An event with a type name, handed to the game state messages.
/// </summary>
public class DMEvent
{
	public string type;

	public DMEvent(string type)
	{
		this.type = type;
	}
}

public class GameEvent : DMEvent
{
	public static string START_GAME = "start_game";
	public static string PAUSE_GAME = "pause_game";
	public static string RESUME_GAME = "resume_game";
	public static string GAME_TIME_UP = "game_time_up";
	public static string PRACTICE_END = "practice_end";

	public GameEvent(string type) : base(type)
	{
	}
}
