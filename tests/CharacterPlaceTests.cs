using System.Collections.Generic;
using System.Linq;
using Coffee.UIEffects;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CharacterManagement.Tests
{
    public class CharacterPlaceTests : SceneTest
    {
        [Fact]
        public void EnteredCharactersAreActiveAndSpreadOnScreen()
        {
            Actor alice = Enter("Alice");
            Enter("bobby");
            Program.RunFrames(60);

            Assert.Equal("chr_alice", alice.GetID());
            Assert.Equal(new[] { "Al" }, alice.GetAliases());
            Assert.Equal(new[] { "Alice", "Bob" }, Manager.GetActiveCharacters().Select(c => c.GetName()));
            float[] positions = Layer.GetLayerCharacters().Cast<Actor>().Select(a => a.root.anchoredPosition.x).ToArray();
            Assert.Equal(-320f, positions[0], 0);
            Assert.Equal(320f, positions[1], 0);

            Assert.Null(Manager.EnterCharacter("Carol", Layer));
            Assert.Equal(2, Manager.GetActiveCharacters().Count);
            Assert.Equal(2, Layer.GetLayerCharacters().Count);
        }

        [Fact]
        public void EntersOntoThePlaceWithTheTag()
        {
            GameObject drake = Manager.EnterCharacter("Dragon", Program.LayerTag);

            Assert.Contains(drake.GetComponent<ICharacter>(), Layer.GetLayerCharacters());
            Assert.Same(Layer, Manager.GetCurrentCharacterPlace());
            Assert.Null(Manager.EnterCharacter("Alice", "NoSuchTag"));
            Assert.Single(Manager.GetActiveCharacters());
        }

        [Fact]
        public void TellsWhichCharactersAreActiveAndWhere()
        {
            Actor aliceActor = Enter("Alice");
            ICharacter alice = Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("Alice");
            ICharacter bob = Manager.GetCharacterDefinedInGameByIdOrNameOrAlias("Bob");
            var layers = new List<ICharacterPlace> { null, Layer };

            Assert.True(Manager.IsCharacterActive(alice));
            Assert.False(Manager.IsCharacterActive(bob));
            Assert.True(Manager.IsCharacterActiveOnLayer("ALICE", Layer));
            Assert.False(Manager.IsCharacterActiveOnLayer("Bob", Layer));
            Assert.False(Manager.IsCharacterActiveOnLayer(alice, null));
            Assert.True(Manager.IsCharacterActiveOnLayers(alice, layers));
            Assert.False(Manager.IsCharacterActiveOnLayers(bob, layers));
            Assert.True(Manager.IsCharacterActiveOnLayersWithTag("Alice", Program.LayerTag));
            Assert.False(Manager.IsCharacterActiveOnLayersWithTag("Alice", "NoSuchTag"));
            Assert.Same(aliceActor, Manager.GetActiveCharacter("alice"));
            Assert.Same(Layer, Manager.GetCurrentCharacterPlace());
        }

        [Fact]
        public void AttentionBlursTheOthersAndCallsTheLeavingOneBack()
        {
            Actor alice = Enter("Alice");
            Actor bob = Enter("Bob");
            Manager.ExitCharacter(bob);
            Program.RunFrames(10);
            Manager.SignalCharacterAttention(bob);
            Program.RunFrames(120);

            UIEffect aliceEffect = alice.GetComponent<UIEffect>();
            UIEffect bobEffect = bob.GetComponent<UIEffect>();
            Assert.Equal(new[] { 1f, 1f, 0f, 0f },
                new[] { aliceEffect.effectFactor, aliceEffect.blurFactor, bobEffect.effectFactor, bobEffect.blurFactor });
            Assert.False(bob.Leaving);
            Assert.Equal(320f, bob.root.anchoredPosition.x, 0);
            Assert.Equal(2, Manager.GetActiveCharacters().Count);

            alice.SetColorAttention(false);
            Assert.NotEqual(Color.white, alice.GetComponent<Image>().color);
            alice.SetSiblingOrderAttention(true);
            Assert.Same(alice, Layer.GetLayerCharacters().Last());
        }

        [Fact]
        public void EmotionShowsTheMatchingSpriteAndIsAnnounced()
        {
            Actor alice = Enter("Alice");
            Actor drake = Enter("Drake");
            var announced = new List<string>();
            alice.OnEmotionChanged += announced.Add;
            drake.OnEmotionChanged += announced.Add;

            Manager.ChangeEmotion(alice, "HAPPY");
            Assert.Equal("Alice_happy", alice.GetComponent<Image>().sprite.name);
            Manager.ChangeEmotion(alice, "bored");
            Assert.Equal("Alice_happy", alice.GetComponent<Image>().sprite.name);
            Manager.ChangeEmotion(drake, "roar");
            Assert.Equal("Drake_idle", drake.GetComponent<Image>().sprite.name);
            Assert.Equal(new[] { "HAPPY", "bored", "roar" }, announced);
        }

        [Fact]
        public void ExitedCharacterMovesOffTheNearerSideAndIsDestroyed()
        {
            Actor alice = Enter("Alice");
            Actor bob = Enter("Bob");
            Program.RunFrames(60);
            Manager.ExitCharacter("Alice");
            Manager.ExitCharacter((ICharacter) null);
            Manager.ExitCharacter("Carol");
            Program.RunFrames(10);

            Assert.InRange(alice.root.anchoredPosition.x, -1200, -321);
            Assert.Equal(2, Manager.GetActiveCharacters().Count);

            Actor drake = Enter("Drake");
            Program.RunFrames(200);
            Assert.True(alice.root.anchoredPosition.x < -Screen.width / 2);
            Assert.Equal(new ICharacter[] { bob, drake }, Manager.GetActiveCharacters());
            Assert.Equal(new ICharacter[] { bob, drake }, Layer.GetLayerCharacters());
        }

        [Fact]
        public void ExitAllMovesEveryoneOffOrRemovesThemAtOnce()
        {
            Enter("Alice");
            Enter("Bob");
            Manager.ExitAllCharacters();
            Program.RunFrames(10);
            Assert.Equal(2, Manager.GetActiveCharacters().Count);
            Program.RunFrames(200);
            Assert.Empty(Manager.GetActiveCharacters());
            Assert.Empty(Layer.GetLayerCharacters());

            Enter("Drake");
            Manager.ExitAllCharacters(true);
            Assert.Empty(Manager.GetActiveCharacters());
            Assert.Empty(Layer.GetLayerCharacters());
        }
    }
}
