// Stand-in for the sound asset's global volumes.
namespace EazyTools.SoundManager
{
	public class SoundManager
	{
		public static float globalVolume = 1;
		public static float globalMusicVolume = 1;
		public static float globalSoundsVolume = 1;
	}
}
