///--------
/// File: Assets/Scripts/Achievements/AchievementManager.cs
/// Summary: Moves the player's achievements
using UnityEngine;
using System.Text.Json;

/// <summary>
/// Progress of the game's achievements, kept in SaveDataManager.Achievements and written by
/// SaveDataManager.SaveAchievements.
/// </summary>
public class AchievementManager
{
	/// <summary>
	/// Set whenever a progression moves; SaveDataManager clears it once the achievements are saved.
	/// </summary>
	public static bool hasChanged = false;

	/// <summary>
	/// Adds to the save, with no progression, each achievement of the game's list it does not hold
	/// yet.
	/// </summary>
	public static void Init()
	{
		TextAsset taAchievements = Resources.Load("achievements") as TextAsset;
		SaveDataManager.Achievement[] tAchievements = JsonSerializer.Deserialize<SaveDataManager.Achievement[]>(taAchievements.text, new JsonSerializerOptions { IncludeFields = true });
		foreach (SaveDataManager.Achievement achievement in tAchievements)
		{
			if (!SaveDataManager.Achievements.ContainsKey(achievement.achievementId))
			{
				SaveDataManager.Achievements.Add(achievement.achievementId, achievement);
			}
		}
	}

	/// <summary>
	/// An incremental achievement adds the amount; another rises to the amount and never goes down.
	/// The progression stops at full, and an achievement that gets there is reported to Game Center.
	/// </summary>
	public static void Realize(string _sAchievementId, int _iAmount, bool _bIncremental)
	{
		// Before the save is loaded (a race scene started on its own) there is nothing to move.
		if (SaveDataManager.Achievements == null)
		{
			return;
		}
		SaveDataManager.Achievement achievement = SaveDataManager.Achievements[_sAchievementId];
		float fProgression = _bIncremental ? achievement.progression + _iAmount : Mathf.Max(achievement.progression, _iAmount);
		fProgression = Mathf.Min(fProgression, achievement.full);
		if (fProgression == achievement.progression)
		{
			return;
		}
		achievement.progression = fProgression;
		hasChanged = true;
		if (achievement.progression >= achievement.full)
		{
			GameCenter.ReportAchievement(achievement);
		}
	}
}
