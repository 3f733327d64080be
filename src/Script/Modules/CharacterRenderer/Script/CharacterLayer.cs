using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace CharacterManagement
{
    public class CharacterLayer : MonoBehaviour, ICharacterPlace
    {
        public List<Actor> actorPrefabs;

        private ICharacterManager characterManager;

        [Inject]
        public void Construct(ICharacterManager manager)
        {
            characterManager = manager;
        }

        public List<ICharacter> GetLayerCharacters()
        {
            return GetComponentsInChildren<ICharacter>().ToList();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public void GiveCharacterSpaceOnScreen(ICharacter actor)
        {
            List<Actor> stayingActors = GetComponentsInChildren<Actor>().Where(a => !a.IsLeaving()).ToList();

            for (int i = 0; i < stayingActors.Count; i++)
            {
                stayingActors[i].MoveHorizontalTo(100f * (i + 1) / (stayingActors.Count + 1));
            }
        }

        public GameObject EnterCharacter(string character)
        {
            ICharacter stockCharacter = characterManager.GetCharacterDefinedInGameByIdOrNameOrAlias(character);
            Actor prefab = stockCharacter == null
                ? null
                : actorPrefabs.FirstOrDefault(a => a.Name == stockCharacter.GetName());

            if (prefab == null)
            {
                Debug.LogError("No actor for the character " + character);
                return null;
            }

            Actor actor = Instantiate(prefab, transform);
            actor.stockCharacter = stockCharacter;
            GiveCharacterSpaceOnScreen(actor);

            return actor.gameObject;
        }

        public bool IsCharacterActive(ICharacter character)
        {
            return character != null && GetLayerCharacters().Any(c => c.GetID() == character.GetID());
        }
    }
}
