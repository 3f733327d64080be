using Example;
using UnityEngine;
using Xunit;

namespace CharacterManagement.Tests
{
    public class ActorTests : SceneTest
    {
        [Fact]
        public void ActorMovesAndTurnsTowardsTheCentre()
        {
            Actor alice = Enter("Alice");
            bool completed = false;
            alice.MoveHorizontalTo(75, actionOnComplete: () => completed = true);
            Program.RunFrames(120);

            Assert.True(completed);
            Assert.InRange(alice.root.anchoredPosition.x, 465, 480);
            Assert.False(alice.IsCloserToLeft());
            Assert.False(alice.IsCenterOfScreenToRightOfCharacter());
            Assert.False(alice.IsFacingRight());

            alice.areSpritesFacingLeft = true;
            alice.MoveTo(new Vector2(25, 25), 3000);
            Program.RunFrames(120);
            Assert.InRange(Vector2.Distance(alice.root.anchoredPosition, new Vector2(-480, 270)), 0, 15);
            Assert.True(alice.IsCloserToLeft());
            Assert.True(alice.IsCenterOfScreenToRightOfCharacter());
            Assert.False(alice.IsFacingRight());

            alice.FaceLeft();
            Program.RunFrames(120);
            Assert.True(alice.IsFacingRight());

            alice.MoveHorizontalOffScreen();
            alice.StopMoving();
            Program.RunFrames(10);
            Assert.InRange(alice.root.anchoredPosition.x, -550, -500);

            alice.SetPosition(75);
            Assert.Equal(480f, alice.root.anchoredPosition.x, 0);
            alice.SetPosition(25);
            Assert.Equal(-480f, alice.root.anchoredPosition.x, 0);
        }
    }
}
