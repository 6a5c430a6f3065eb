/// <summary>
/// The host's scene table: every scene the game loads by name.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		MenuScenes.Register();
		ServiceScenes.Register();
		RaceScenes.Register();
	}
}
