/*
 * The game's enums, shared by the scripts and stored in the prefs and the score lists by name or
 * number.
 */
public class Dictionaries {

	public enum GameMode {
		WAVES = 0,
		BIRDS_PER_WAVE = WAVES,
		BBIRDS_100 = 1,
		TIME_FOR_BIRDS = 2,
		PASSING_TIME = 3,
		NONE
	}

	public enum DifficultMode {
		EASY = 0,
		NORMAL = 1,
		HARD = 2,
		NONE
	}

	/// <summary> The number is the days sent as lastDays; MY is the local list </summary>
	public enum ScoreListType {
		WEEK = 7,
		MONTH = 30,
		ALL = 0,
		MY
	}

	public enum ScreenSize {
		SMALL = 0,
		MEDIUM,
		BIG
	}

	public enum Weapons {
		PISTOL
	}
}
