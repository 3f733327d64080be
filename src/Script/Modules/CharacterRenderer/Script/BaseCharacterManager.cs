/*
 * Tracks the characters currently entered on stage and the display-name overrides, and looks
 * characters up in the injected character stock. Zenject calls Construct to supply the stock and
 * Initialize to create the lists, so both must run before characters are entered or overrides
 * added. A character enters through an ICharacterPlace, found by tag or given directly. The place
 * builds the GameObject, and the manager records its ICharacter and makes that place current.
 * Stock lookups try ID, then name, then alias. Active characters are matched by ID in some checks
 * and by case-insensitive name in others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Architecture;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace CharacterManagement
{
    public class BaseCharacterManager : ICharacterManager, IInitializable
    {
        protected ICharacterStock<CharacterStockEntry> CharacterStock;

        public List<ICharacter> ActiveCharacters;

        public ICharacter CurrentSteeringCharacter;

        protected ICharacterPlace CurrentCharacterPlace;

        public List<NameOverride> CharacterNameOverrides { get; set; }

        [Inject]
        public void Construct(ICharacterStock<CharacterStockEntry> characterStock)
        {
            CharacterStock = characterStock;
        }

        public virtual void Initialize()
        {
            CharacterNameOverrides = new List<NameOverride>();
            ActiveCharacters = new List<ICharacter>();
        }

        /// <summary>
        /// Stores the given list itself, so later changes the caller makes to it show up here.
        /// </summary>
        public void SetAllNameOverrides(List<NameOverride> newList)
        {
            CharacterNameOverrides = newList;
        }

        /// <summary>
        /// Matches by reference. An existing override is renamed in place, so adding through here
        /// keeps one override per character.
        /// </summary>
        public void AddNameOverride(ICharacter character, string newName)
        {
            foreach (NameOverride ovr in CharacterNameOverrides)
            {
                if (ovr._character == character)
                {
                    ovr.newName = newName;
                    return;
                }
            }

            CharacterNameOverrides.Add(new NameOverride { _character = character, newName = newName });
        }

        /// <summary>
        /// When no override matches, Remove(null) finds nothing and the list is unchanged.
        /// </summary>
        public void RemoveNameOverride(ICharacter character)
        {
            NameOverride foundO = null;

            foreach (var ovr in CharacterNameOverrides)
            {
                if (ovr._character == character)
                {
                    foundO = ovr;
                    break;
                }
            }

            CharacterNameOverrides.Remove(foundO);
        }

        /// <summary>
        /// A null character gives "". An override wins over the character's own name.
        /// </summary>
        public string GetPresentableName(ICharacter character)
        {
            if (character == null)
                return "";

            foreach (NameOverride ovr in CharacterNameOverrides)
            {
                if (ovr._character == character)
                    return ovr.newName;
            }

            return character.GetName();
        }

        /// <summary>
        /// Uses the first place found with the tag. If none is found, it logs an error and returns
        /// null.
        /// </summary>
        public virtual GameObject EnterCharacter(string characterNameAliasOrID, string layerTag)
        {
            ICharacterPlace layerToEnter = GetCharacterPlacesWithTag(layerTag).FirstOrDefault();

            if (layerToEnter == null)
            {
                Debug.LogError("No character place has the tag " + layerTag);
                return null;
            }

            return EnterCharacter(characterNameAliasOrID, layerToEnter);
        }

        /// <summary>
        /// The place creates the character. On success the ICharacter component is recorded as
        /// active, and this place becomes current. Entering a character twice adds it twice.
        /// </summary>
        public virtual GameObject EnterCharacter(string characterNameAliasOrID, ICharacterPlace layerToEnter)
        {
            GameObject enteredCharacter = layerToEnter.EnterCharacter(characterNameAliasOrID);

            if (enteredCharacter != null)
            {
                ActiveCharacters.Add(enteredCharacter.GetComponent<ICharacter>());
                CurrentCharacterPlace = layerToEnter;
            }

            return enteredCharacter;
        }

        /// <summary>
        /// Hook for subclasses. It does nothing here.
        /// </summary>
        public virtual void SignalCharacterAttention(ICharacter character)
        {
        }

        /// <summary>
        /// Only updates the list. The GameObject is left as it is.
        /// </summary>
        public virtual void ExitCharacter(ICharacter actorToExit)
        {
            ActiveCharacters.Remove(actorToExit);
        }

        public virtual void ExitAllCharacters(bool instant = false)
        {
            ActiveCharacters.Clear();
        }

        /// <summary>
        /// Compares by ID, so different instances with the same ID count as the steering character.
        /// </summary>
        public bool IsCharacterMC(ICharacter character)
        {
            return CurrentSteeringCharacter != null && CurrentSteeringCharacter.GetID() == character.GetID();
        }

        public virtual bool IsCharacterDefinedInGameByIdOrNameOrAlias(string characterNameAliasOrID)
        {
            return IsCharacterDefinedInGameByIdOrNameOrAlias(characterNameAliasOrID, out _);
        }

        /// <summary>
        /// Three lookups in order, and the first hit wins. First an ID lookup in the stock, then a
        /// case-insensitive name match, then a case-insensitive alias match among entries with
        /// non-empty alias lists. An entry whose ID equals another entry's name is therefore found
        /// first.
        /// </summary>
        public virtual bool IsCharacterDefinedInGameByIdOrNameOrAlias(string characterNameAliasOrID, out ICharacter outCharacter)
        {
            outCharacter = CharacterStock.GetLibraryEntryByIDOrDefault(characterNameAliasOrID, false);

            if (outCharacter == null)
            {
                outCharacter = CharacterStock.GetStockEntries().FirstOrDefault(s =>
                    s.Name.Equals(characterNameAliasOrID, StringComparison.OrdinalIgnoreCase));
            }

            if (outCharacter == null)
            {
                outCharacter = CharacterStock.GetStockEntries().Where(s => s.aliases is {Count: > 0}).FirstOrDefault(
                    s => s.aliases.Any(al =>
                        al.Equals(characterNameAliasOrID, StringComparison.OrdinalIgnoreCase)));
            }

            return outCharacter != null;
        }

        [CanBeNull]
        public ICharacter GetCharacterDefinedInGameByIdOrNameOrAlias(string characterNameAliasOrID)
        {
            // Null or empty input returns null before any lookup.
            if (string.IsNullOrEmpty(characterNameAliasOrID))
                return null;

            if (!IsCharacterDefinedInGameByIdOrNameOrAlias(characterNameAliasOrID, out ICharacter foundEntry))
                return null;

            return foundEntry;
        }

        /// <summary>
        /// Matches by ID, unlike GetActiveCharacter, which matches by name.
        /// </summary>
        public virtual bool IsCharacterActive(ICharacter character)
        {
            return ActiveCharacters.Any(e => e.GetID() == character.GetID());
        }

        /// <summary>
        /// Resolves the name among active characters. A name that is not active passes null on to
        /// the place.
        /// </summary>
        public virtual bool IsCharacterActiveOnLayer(string characterName, ICharacterPlace layer)
        {
            ICharacter character = GetActiveCharacter(characterName);

            return IsCharacterActiveOnLayer(character, layer);
        }

        /// <summary>
        /// A null place counts as not active.
        /// </summary>
        public virtual bool IsCharacterActiveOnLayer(ICharacter character, ICharacterPlace layer)
        {
            return layer?.IsCharacterActive(character) ?? false;
        }

        public bool IsCharacterActiveOnLayers(ICharacter character, List<ICharacterPlace> layers)
        {
            return layers.Any(layer => IsCharacterActiveOnLayer(character, layer));
        }

        public bool IsCharacterActiveOnLayersWithTag(string characterName, string layerTag)
        {
            return GetCharacterPlacesWithTag(layerTag).Any(layer => IsCharacterActiveOnLayer(characterName, layer));
        }

        /// <summary>
        /// Lazily maps tagged objects to their ICharacterPlace components and skips objects without
        /// one.
        /// </summary>
        private IEnumerable<ICharacterPlace> GetCharacterPlacesWithTag(string layerTag)
        {
            return GameObject.FindGameObjectsWithTag(layerTag).Select(g => g.GetComponent<ICharacterPlace>())
                .Where(place => place != null);
        }

        /// <summary>
        /// Case-insensitive name match, for example "Alice" matches "alice". The first match in
        /// entry order wins.
        /// </summary>
        public ICharacter GetActiveCharacter(ICharacter character)
        {
            return ActiveCharacters.FirstOrDefault(e =>
                e.GetName().ToLowerInvariant() == character.GetName().ToLowerInvariant());    
        }

        public ICharacter GetActiveCharacter(string characterName)
        {
            return ActiveCharacters.FirstOrDefault(e =>
                e.GetName().ToLowerInvariant() == characterName.ToLowerInvariant());
        }

        /// <summary>
        /// Returns the live list, so callers that change it change the manager's state.
        /// </summary>
        public List<ICharacter> GetActiveCharacters()
        {
            return ActiveCharacters;
        }

        public ICharacterPlace GetCurrentCharacterPlace()
        {
            return CurrentCharacterPlace;
        }

        public ICharacterStock<CharacterStockEntry> GetCharacterLibrary()
        {
            return CharacterStock;
        }

        /// <summary>
        /// No active match makes this a no-op. The active entry must implement IActor, because a
        /// plain cast is used.
        /// </summary>
        public void ChangeEmotion(ICharacter character, string emotionName)
        {
            ((IActor) GetActiveCharacter(character))?.SetEmotion(emotionName);
        }
    }
}
