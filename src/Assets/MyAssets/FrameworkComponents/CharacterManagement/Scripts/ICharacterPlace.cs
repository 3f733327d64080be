using System.Collections.Generic;
using UnityEngine;

namespace CharacterManagement
{
    /// <summary>
    /// Screen layer holding characters. Characters enter by name string but are queried as
    /// ICharacter.
    /// </summary>
    public interface ICharacterPlace
    {
        public List<ICharacter> GetLayerCharacters();
        public GameObject GetGameObject();

        /// <summary>
        /// should check with any more scene/player load in preferences
        /// </summary>
        /// <param name="actor"></param>
        public void GiveCharacterSpaceOnScreen(ICharacter actor);

        public GameObject EnterCharacter(string character);
        public bool IsCharacterActive(ICharacter character);
    }
}
