/*
 * An Actor whose emotion changes only raise OnEmotionChanged and leave its sprite unchanged.
 */
namespace CharacterManagement
{
	public class DragonActor : Actor
	{
		public override void SetEmotion(string emotionName)
		{
			OnEmotionChanged?.Invoke(emotionName);
		}
	}
}
