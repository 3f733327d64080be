using System.Collections.Generic;
using Xunit;

namespace CharacterManagement.Tests
{
    public class CharacterManagerTests : SceneTest
    {
        [Fact]
        public void FindsCharactersByIdNameOrAliasIgnoringCase()
        {
            Assert.Equal("Alice", Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("CHR_ALICE").GetName());
            Assert.Equal("Bob", Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("bob").GetName());
            Assert.True(Manager.IsCharacterDefinedInGameByIdOrNameOrAlias("dragon", out ICharacter drake));
            Assert.Equal("Drake", drake.GetName());

            Assert.False(Manager.IsCharacterDefinedInGameByIdOrNameOrAlias("Carol"));
            Assert.Null(Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("Carol"));
            Assert.Null(Manager.GetCharacterDefinedInGameByIdOrNameOrAlias(""));
        }

        [Fact]
        public void NameOverrideIsPresentedUntilRemoved()
        {
            ICharacter alice = Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("Alice");
            var stranger = new CustomCharacterInstance("Stranger");
            Manager.AddNameOverride(alice, "Masked girl");
            Manager.AddNameOverride(alice, "Alice?");
            Manager.AddNameOverride(stranger, "Carol");

            Assert.Equal("Alice?", Manager.GetPresentableName(alice));
            Assert.Equal(2, Manager.CharacterNameOverrides.Count);
            Assert.Equal("Carol", Manager.GetPresentableName(stranger));

            Manager.RemoveNameOverride(alice);
            Manager.SetAllNameOverrides(new List<NameOverride>());
            Assert.Equal("Alice", Manager.GetPresentableName(alice));
            Assert.Equal("Stranger", Manager.GetPresentableName(stranger));
            Assert.Equal("", Manager.GetPresentableName(null));
        }

        [Fact]
        public void ColourComesFromTheStockAndIsWhiteOutsideIt()
        {
            var alice = (CharacterStockEntry) Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("Al");
            ICharacterStock<CharacterStockEntry> stock = Manager.GetCharacterLibrary();

            Assert.Equal(alice.color, stock.GetColorFromCharacter(alice));
            Assert.Equal(UnityEngine.Color.white, stock.GetColorFromCharacter(new CustomCharacterInstance("Alice")));
        }

        [Fact]
        public void MainCharacterIsTheSteeringCharacter()
        {
            Actor alice = Enter("Alice");
            Assert.False(Manager.IsCharacterMC(alice));

            Manager.CurrentSteeringCharacter = Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("Al");
            Assert.True(Manager.IsCharacterMC(alice));
            Assert.False(Manager.IsCharacterMC(Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("Bob")));
        }
    }
}
