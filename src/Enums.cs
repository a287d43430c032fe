/// <summary>
/// Kinds of spawnable object, with Chilli as the trap, and the game modes.
/// </summary>
public enum ObjectType {
	Pear,
	Orange,
	Apple,

	Chilli
}

public enum GameMode {
	Classic,
	Arcade,
	TimeTrial
}
