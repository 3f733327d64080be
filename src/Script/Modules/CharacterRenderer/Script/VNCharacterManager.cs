namespace CharacterManagement
{
    public partial class VNCharacterManager
    {
        private void GiveCharacterPositionOnScreen(IActor actor)
        {
            GetCurrentCharacterPlace().GiveCharacterSpaceOnScreen((ICharacter) actor);
        }
    }
}
