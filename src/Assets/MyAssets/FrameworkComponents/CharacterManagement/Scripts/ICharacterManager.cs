/*
 * Declares what a character manager exposes. It covers per-character display-name overrides,
 * entering a character onto a layer chosen by tag or passed directly, and signalling attention. It
 * also covers exiting one or all characters and looking characters up by id, name or alias,
 * including whether they are active overall or on given layers.
 */
using System.Collections.Generic;
using Architecture;
using UnityEngine;

namespace CharacterManagement
{
    public interface ICharacterManager
    {
        /// <summary>
        /// The list of name overrides, which the set, add and remove members below act on.
        /// </summary>
        public List<NameOverride> CharacterNameOverrides { get; }
        public void SetAllNameOverrides(List<NameOverride> newList);
        public void AddNameOverride(ICharacter character, string newName);
        public void RemoveNameOverride(ICharacter character);
        public string GetPresentableName(ICharacter character);
        /// <summary>
        /// Both overloads return the GameObject created for the entering character; the first
        /// resolves the target layer from a tag.
        /// </summary>
        public GameObject EnterCharacter(string characterNameAliasOrID, string layerTag);
        public GameObject EnterCharacter(string characterNameAliasOrID, ICharacterPlace layerToEnter);
        public void SignalCharacterAttention(ICharacter character);
        public void ExitCharacter(ICharacter actorToExit);
        public void ExitAllCharacters(bool instant = false);
        public bool IsCharacterMC(ICharacter character);
        public bool IsCharacterDefinedInGameByIdOrNameOrAlias(string characterNameAliasOrID);
        /// <summary>
        /// Same check as above; when it returns true, the matched character also comes back through
        /// the out parameter.
        /// </summary>
        public bool IsCharacterDefinedInGameByIdOrNameOrAlias(string characterNameAliasOrID, out ICharacter outCharacter);
        public ICharacter GetCharacterDefinedInGameByIdOrNameOrAlias(string characterNameAliasOrID);
        public bool IsCharacterActive(ICharacter character);
        public bool IsCharacterActiveOnLayers(ICharacter character, List<ICharacterPlace> layers);
        public bool IsCharacterActiveOnLayersWithTag(string characterName, string layerTag);
        public bool IsCharacterActiveOnLayer(string characterName, ICharacterPlace layer);
        public bool IsCharacterActiveOnLayer(ICharacter character, ICharacterPlace layer);
        public ICharacter GetActiveCharacter(string characterName);
        public List<ICharacter> GetActiveCharacters();
        public ICharacterPlace GetCurrentCharacterPlace();
        public ICharacterStock<CharacterStockEntry> GetCharacterLibrary();
    }
}
