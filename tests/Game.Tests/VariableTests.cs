/*
 * Tests of the variable system. VariableBehaviour is bound to component members in both
 * directions, and VariableContainer's static Compare and Modify are checked against a table of
 * typed values, including the exceptions each rejected pairing throws. The last test covers a
 * Sequence: its actors and tracks, how they survive Instantiate, and how Activated spawns the
 * actor. The rule shared by Compare and Modify is that the second value is cast to the type of the
 * first, and the Modify helper asserts that the result keeps that first type.
 */
using System;
using Logic;
using UnityEngine;
using Variable;
using Xunit;

namespace Game.Tests
{
    /// <summary>J52: variables bound to components, and the rules of comparing and modifying them; J51: Sequence.</summary>
    public class VariableTests : DesignerTest
    {
        [Fact]
        public void VariableBehaviour_BindsAComponentPropertyOrFieldBothWays()
        {
            GameObject cube = Off("Cube");
            GUISliderAction slider = cube.AddComponent<GUISliderAction>();
            GameObject bindings = Off("Bindings");
            VariableBehaviour place = Variable(bindings, VariableType.Vector3, Vector3.zero);
            // Each binding names a GameObject, a component on it and a member name. localPosition
            // is a Transform property and maxValue a slider member, so both kinds of member are
            // covered.
            place.gameObjectBinding = cube;
            place.componentBinding = cube.transform;
            place.PropertyBinding = "localPosition";
            VariableBehaviour top = Variable(bindings, VariableType.Float, 0f);
            top.gameObjectBinding = cube;
            top.componentBinding = slider;
            top.PropertyBinding = "maxValue";
            cube.SetActive(true);
            bindings.SetActive(true);

            cube.transform.localPosition = new Vector3(1, 2, 3);
            slider.maxValue = 7f;
            // The component values are read into the variables only after a frame has run.
            Run(1 / 30f);
            Assert.Equal(new Vector3(1, 2, 3), place.Value);
            Assert.Equal(7f, top.Value);
            place.Value = new Vector3(4, 5, 6);
            top.Value = 9f;
            Near(new Vector3(4, 5, 6), cube.transform.localPosition);
            Assert.Equal(9f, slider.maxValue);

            // Once the component binding points at the slider, writes to place no longer reach the
            // cube's transform.
            place.componentBinding = slider;
            Run(1 / 30f);
            place.Value = Vector3.one;
            Near(new Vector3(4, 5, 6), cube.transform.localPosition);
        }

        [Fact]
        public void Compare_CastsToTheFirstVariablesTypeAndOrdersOnlyNumbersAndText()
        {
            // 2.5 is cast to an integer before the comparison, and 3 is still bigger.
            Assert.True(VariableContainer.Compare(Value(VariableType.Integer, 3), Value(VariableType.Float, 2.5f), VariableCompare.Bigger));
            Assert.True(VariableContainer.Compare(Value(VariableType.Float, 0.1f + 0.2f), Value(VariableType.Float, 0.3f), VariableCompare.Equal));
            Assert.True(VariableContainer.Compare(Value(VariableType.Integer, 2), Value(VariableType.Integer, 2), VariableCompare.SmallerOrEqual));
            // The integer 9 becomes the text "9", and "10" orders before "9" as text, so Smaller
            // holds.
            Assert.True(VariableContainer.Compare(Value(VariableType.String, "10"), Value(VariableType.Integer, 9), VariableCompare.Smaller));
            // The Vector2 is widened to (1, 2, 0), so it equals the Vector3.
            Assert.True(VariableContainer.Compare(Value(VariableType.Vector3, new Vector3(1, 2, 0)), Value(VariableType.Vector2, new Vector2(1, 2)), VariableCompare.Equal));
            Assert.True(VariableContainer.Compare(Value(VariableType.Boolean, true), Value(VariableType.Boolean, false), VariableCompare.NotEqual));
            // Ordering is allowed only for numbers and text; Bigger on vectors throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => VariableContainer.Compare(Value(VariableType.Vector3, Vector3.one), Value(VariableType.Vector3, Vector3.zero), VariableCompare.Bigger));
            Assert.Throws<InvalidCastException>(() => VariableContainer.Compare(Value(VariableType.Boolean, true), Value(VariableType.Integer, 1), VariableCompare.Equal));
        }

        [Fact]
        public void Modify_GivesTheResultInTheFirstVariablesType()
        {
            // Set on a Float with an Integer gives 3f, with the result in the first type.
            Assert.Equal(3f, Modify(VariableType.Float, 0f, VariableAction.Set, VariableType.Integer, 3));
            Assert.Equal(7, Modify(VariableType.Integer, 10, VariableAction.SubstractionTo, VariableType.Integer, 3));
            // Integer division: 7 / 2 gives 3. The Float case below gives 3.5 for the same
            // operands.
            Assert.Equal(3, Modify(VariableType.Integer, 7, VariableAction.Division, VariableType.Integer, 2));
            Assert.Equal(3.5f, Modify(VariableType.Float, 7f, VariableAction.DivisionTo, VariableType.Integer, 2));
            Assert.Equal("Score: 5", Modify(VariableType.String, "Score: ", VariableAction.Addition, VariableType.Integer, 5));
            // The Vector2 (2, 2) acts as (2, 2, 0) here, so z ends at 0 and the result is (2, 4,
            // 0).
            Assert.Equal(new Vector3(2, 4, 0), Modify(VariableType.Vector3, new Vector3(1, 2, 3), VariableAction.MultiplicationTo, VariableType.Vector2, new Vector2(2, 2)));
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Modify(VariableType.Color, new Color(1, 1, 1, 1), VariableAction.Multiplication, VariableType.Vector4, new Vector4(0.5f, 0.5f, 0.5f, 1)));
            Assert.Throws<InvalidCastException>(() => Modify(VariableType.Integer, 1, VariableAction.Set, VariableType.Float, 2.5f));
            Assert.Throws<InvalidOperationException>(() => Modify(VariableType.Boolean, true, VariableAction.Addition, VariableType.Boolean, true));
            Assert.Throws<InvalidOperationException>(() => Modify(VariableType.String, "a", VariableAction.Substraction, VariableType.String, "a"));
            // Integer division by zero is not caught and comes out as DivideByZeroException.
            Assert.Throws<DivideByZeroException>(() => Modify(VariableType.Integer, 1, VariableAction.Division, VariableType.Integer, 0));
        }

        static object Modify(VariableType aType, object a, VariableAction action, VariableType bType, object b)
        {
            // Checks that the result keeps the first operand's type before handing back its raw
            // value.
            VariableContainer result = VariableContainer.Modify(Value(aType, a), Value(bType, b), action);
            Assert.Equal(aType, result.type);
            return result.Value;
        }

        [Fact]
        public void Sequence_KeepsItsActorsAndTracks_ActivatedEnablesTheActors()
        {
            GameObject template = new GameObject("Balloon");
            GameObject holder = Off("Parade");
            Sequence.Sequence parade = holder.AddComponent<Sequence.Sequence>();
            SpawnActor balloon = holder.AddComponent<SpawnActor>();
            balloon.Template = template;
            // The actor is added empty first and then bound to the SpawnActor; Actors[0] is that
            // same entry.
            parade.CreateActor().actor = balloon;
            parade.Actors[0].Name = "Balloon";
            parade.CreateTrack(parade.Actors[0]);
            parade.Actors[0].open = false;
            parade.CreateTrack(parade.Actors[0]);
            parade.Actors[0].open = true;
            // The two CreateTrack calls, with the actor's open flag changed between them, leave
            // three tracks in all.
            Assert.Equal(3, parade.TrackCount);
            // A copy made with Instantiate keeps the actor's name and the same template reference.
            Sequence.SequenceActor copy = UnityEngine.Object.Instantiate(holder).GetComponent<Sequence.Sequence>().Actors[0];
            Assert.Equal("Balloon", copy.Name);
            Assert.Same(template, ((SpawnActor)copy.actor).Template);
            holder.SetActive(true);

            Run(0.1f);
            Assert.True(balloon.Instance == null);
            // Nothing spawns while the sequence is only active; setting Activated to true creates
            // the instance at once.
            parade.Activated = true;
            GameObject spawned = balloon.Instance;
            Assert.True(spawned != null && spawned != template);
            parade.Activated = false;
            // Turning Activated off and on again keeps the spawned instance rather than making a
            // new one.
            parade.Activated = true;
            Assert.Same(spawned, balloon.Instance);
        }
    }
}
