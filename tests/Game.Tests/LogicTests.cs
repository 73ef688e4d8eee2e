/*
 * Builds logic blocks the way a designer wires them in a scene and checks them through the
 * simulated frame loop. Each test creates its objects switched off, attaches condition and action
 * blocks whose serialized fields are filled by name through Switch, Block, Action and Condition,
 * switches the objects on, and only then advances time with Run or feeds pointer input with Click.
 * The LogicSwitch tests wire GameObjects and variables directly, while the timed, GUI and manager
 * tests place clips on stage tracks that share one actor and start the stage with scene.Play.
 * Assertions read the scene after each Run, so the order of input and time steps carries each
 * test.
 */
using System;
using Audio;
using Logic;
using Stage;
using UnityEngine;
using Variable;
using Xunit;

namespace Game.Tests
{
    /// <summary>J49: LogicSwitch and the logic actions and conditions, as a designer sets them in a scene.</summary>
    public class LogicTests : DesignerTest
    {
        [Fact]
        public void LogicSwitch_RunsItsTrueActionsWhenItsConditionTurnsTrueAndItsFalseActionsWhenItTurnsFalse()
        {
            // One object holds both variables: a boolean the condition watches and an integer
            // counter the actions change.
            GameObject state = Off("State");
            VariableBehaviour doorOpen = Variable(state, VariableType.Boolean, false);
            VariableBehaviour visits = Variable(state, VariableType.Integer, 0);
            GameObject logic = Off("Logic");
            // The switch takes a condition factory and two action-list factories; the condition is
            // true while doorOpen equals true, the first list adds 1 to visits and the second adds
            // 100, so the counter's value records which list ran and how often.
            Switch(logic,
                s => Block<CompareVariableCondition>(logic, s, ("variable", doorOpen), ("condition", VariableCompare.Equal),
                    ("reference", VariableReference.Value), ("container", Value(VariableType.Boolean, true))),
                s => new LogicAction[] { Block<ModifyVariableAction>(logic, s, ("target", visits), ("action", VariableAction.AdditionTo),
                    ("reference1", VariableReference.Value), ("container1", Value(VariableType.Integer, 1))) },
                s => new LogicAction[] { Block<ModifyVariableAction>(logic, s, ("target", visits), ("action", VariableAction.AdditionTo),
                    ("reference1", VariableReference.Value), ("container1", Value(VariableType.Integer, 100))) });
            // The object holding the variables is switched on before the logic that reads them.
            state.SetActive(true);
            logic.SetActive(true);

            // doorOpen starts false and visits stays 0, so the false list does not run for the
            // state the condition starts in; only a change fires a list.
            Run(0.2f);
            Assert.Equal(0, visits.Value);
            doorOpen.Value = true;
            Run(0.2f);
            Assert.Equal(1, visits.Value);
            // Turning false runs the second list: 1 + 100 = 101.
            doorOpen.Value = false;
            Run(0.2f);
            Assert.Equal(101, visits.Value);
            // Turning true again adds 1 to make 102, so the true list fires on every change, not
            // just the first.
            doorOpen.Value = true;
            Run(0.2f);
            Assert.Equal(102, visits.Value);
        }

        [Fact]
        public void InstantActions_ChangeTheSceneOnce()
        {
            // The shelf sits at (0, 3, 0) turned 90 degrees about z, so its local x axis points
            // along world y and its local y axis along world -x; the offsets checked below are
            // worked in that frame.
            GameObject shelf = Off("Shelf");
            shelf.transform.position = new Vector3(0, 3, 0);
            shelf.transform.rotation = Quaternion.Euler(0, 0, 90);
            GameObject lamp = Off("Lamp");
            Animator glow = lamp.AddComponent<Animator>();
            GameObject smoke = Off("Smoke");
            ParticleSystem sparks = Add<ParticleSystem>("Sparks");
            GameObject bomb = Off("Bomb");
            // The crate sits 1 unit from the bomb, inside the range of 5; the barrel sits 7 units
            // away, outside it; the statue is also 1 unit away but is made kinematic by an action
            // in the same list.
            Rigidbody crate = Body("Crate", new Vector3(1, 0, 0)), barrel = Body("Barrel", new Vector3(7, 0, 0)), statue = Body("Statue", new Vector3(0, 1, 0));
            GameObject logic = Off("Logic");
            // A null condition with only a true list: the asserts after the first Run show every
            // action here has already changed the scene.
            Switch(logic, null, s => new LogicAction[]
            {
                Block<SetParentAction>(logic, s, ("children", new[] { Ref(lamp) }), ("parent", Ref(shelf))),
                Block<SetTransformAction>(logic, s, ("reference", Ref(lamp)), ("destination", Ref(shelf)), ("position", new Vector3(1, 0, 0))),
                Block<EnableAction>(logic, s, ("activate", false), ("targets", new[] { Ref(lamp) })),
                Block<ParticlePlayAction>(logic, s, ("system", sparks), ("play", true)),
                Block<ParticleSpawnAction>(logic, s, ("template", smoke), ("target", Ref(shelf)), ("offset", new Vector3(0, 2, 0))),
                Block<RigidBodyAction>(logic, s, ("rigidBodies", new[] { Ref(statue.gameObject) }), ("isKinematic", true), ("useGravity", false)),
                Block<PhysicExplosionAction>(logic, s, ("origin", Ref(bomb)), ("force", 100f), ("range", 5f)),
            });
            // The enable action's Type is set after Switch has built the blocks; with Animator as
            // the type, activate false turns off the lamp's Animator component, which glow.enabled
            // checks.
            logic.GetComponent<EnableAction>().Type = typeof(Animator);
            // Smoke is left switched off, so it serves only as the template the spawn action
            // clones.
            foreach (GameObject go in new[] { shelf, lamp, bomb, logic }) go.SetActive(true);

            Run(0.2f);
            Assert.Same(shelf.transform, lamp.transform.parent);
            // Set transform puts the lamp at the shelf plus (1, 0, 0) in the shelf's frame; turned
            // 90 degrees about z that is (0, 1, 0), so (0, 3, 0) + (0, 1, 0) = (0, 4, 0).
            Near(new Vector3(0, 4, 0), lamp.transform.position);
            Assert.False(glow.enabled);
            Assert.True(sparks.isPlaying);
            // The spawned copy carries the template's name with (Clone) and is found as a child of
            // the shelf.
            Transform puff = shelf.transform.Find("Smoke(Clone)");
            Assert.NotNull(puff);
            // The offset (0, 2, 0) turned 90 degrees about z becomes (-2, 0, 0), giving (0, 3, 0)
            // + (-2, 0, 0) = (-2, 3, 0).
            Near(new Vector3(-2, 3, 0), puff.position);
            Assert.NotNull(puff.GetComponent<SelfDestructFX>());
            Assert.True(statue.isKinematic);
            Assert.False(statue.useGravity);
            Near(Vector3.zero, statue.velocity);
            // Only the crate moves: its x speed is the force 100 scaled by 0.8, which fits 1 - 1/5
            // for a body 1 unit from the origin with range 5, over one fixed step; the barrel is
            // out of range and the kinematic statue stays still.
            Near(new Vector3(100 * 0.8f * Time.fixedDeltaTime, 0, 0), crate.velocity);
            Near(Vector3.zero, barrel.velocity);
        }

        /// <summary>
        /// Makes a rigidbody object with a BoxCollider at the given position, for the explosion
        /// checks.
        /// </summary>
        static Rigidbody Body(string name, Vector3 position)
        {
            Rigidbody body = Add<Rigidbody>(name);
            body.gameObject.AddComponent<BoxCollider>();
            body.transform.position = position;
            return body;
        }

        [Fact]
        public void TimedActions_LastTheirSimulatedTime()
        {
            GameObject hero = Off("Hero");
            Animator runner = hero.AddComponent<Animator>();
            // Idle lasts 2 s and Run 1 s; the cross-fade checks below fit a transition of 0.25 × 2
            // s = 0.5 s, measured against Idle's length.
            runner.states.Add(new Animator.State { name = "Idle", length = 2f });
            runner.states.Add(new Animator.State { name = "Run", length = 1f });
            GameObject flag = Off("Flag");
            Animator jumper = flag.AddComponent<Animator>();
            // The clip lasts 1.5 s, longer than the 1 s mover, so waving resolves last.
            AnimationClip wave = new AnimationClip { name = "Wave", length = 1.5f };
            StageTrack move = NewStage("Moves");
            // Every extra track shares the first track's actor, and each clip below is placed at
            // 0, so all start together.
            StageTrack fade = Track(move.actor), play = Track(move.actor), clip = Track(move.actor);
            ActionClip mover = Action<MoverAction>(move, 0, ("target", Ref(hero)), ("translation", new Vector3(4, 0, 0)), ("motionTime", 1f));
            ActionClip crossFade = Action<CrossFadeAnimatorAction>(fade, 0, ("target", Ref(hero)), ("stateName", "Run"), ("crossTime", 0.25f));
            ActionClip jump = Action<PlayAnimatorAction>(play, 0, ("target", Ref(flag)), ("stateName", "Jump"));
            ActionClip waving = Action<PlayAnimationClip>(clip, 0, ("target", Ref(flag)), ("clip", wave));
            GameObject box = Off("Box"), pin = Off("Pin");
            // The box turns 30 degrees about z while moving, and its 0.04 s motion ends well
            // before the first check.
            Action<MoverAction>(Track(move.actor), 0, ("target", Ref(box)), ("translation", new Vector3(0, 3, 0)), ("rotation", new Vector3(0, 0, 30)), ("motionTime", 0.04f));
            // This mover has no motionTime, and the pin is already at (2, 0, 0) by the first
            // check.
            Action<MoverAction>(Track(move.actor), 0, ("target", Ref(pin)), ("translation", new Vector3(2, 0, 0)));
            foreach (GameObject go in new[] { hero, flag, box, pin, move.gameObject }) go.SetActive(true);
            move.scene.Play();

            // At 0.4 s the hero is 0.4 of the way through its 1 s move: 4 × 0.4 = 1.6, inside 1.5
            // to 1.7.
            Run(0.4f);
            Near(new Vector3(0, 3, 0), box.transform.position);
            Assert.Equal(30f, box.transform.eulerAngles.z, 0.01f);
            Near(new Vector3(2, 0, 0), pin.transform.position);
            Assert.InRange(hero.transform.position.x, 1.5f, 1.7f);
            Assert.True(jumper.GetCurrentAnimatorStateInfo(0).IsName("Jump"));
            // Still inside the 0.5 s transition, so the current state reads Idle and no clip has
            // resolved yet.
            Assert.True(runner.IsInTransition(0));
            Assert.True(runner.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            Assert.False(crossFade.Resolved || mover.Resolved || waving.Resolved || jump.Resolved);
            Run(0.2f);
            Assert.True(crossFade.Resolved);
            Assert.True(runner.GetCurrentAnimatorStateInfo(0).IsName("Run"));
            // Run's normalized time near 0.6 of its 1 s length matches 0.6 s since the cross-fade
            // began at time 0.
            Assert.InRange(runner.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.55f, 0.65f);
            Run(0.5f);
            // By 1.1 s the 1 s mover and the jump have resolved and the hero is near x = 4, while
            // the 1.5 s clip has not.
            Assert.True(mover.Resolved && jump.Resolved);
            Assert.InRange(hero.transform.position.x, 3.8f, 4.2f);
            Assert.False(waving.Resolved);
            Run(0.5f);
            // At 1.6 s the 1.5 s clip has ended too and the whole scene is resolved.
            Assert.Equal(SceneState.Resolved, move.scene.State);
            // The flag was built with only an Animator, yet it now carries an Animation component.
            Assert.True(flag.GetComponent<Animation>() != null);
        }

        [Fact]
        public void GUIActions_AnswerThePointerInsideTheirRects()
        {
            GameObject menu = Off("Menu");
            VariableBehaviour sound = Variable(menu, VariableType.Boolean, false);
            VariableBehaviour volume = Variable(menu, VariableType.Float, 0f);
            VariableBehaviour caption = Variable(menu, VariableType.String, "Sound");
            StageTrack track = NewStage("Options");
            StageTrack label = Track(track.actor), slider = Track(track.actor), text = Track(track.actor);
            Action<GUICheckboxAction>(track, 0, ("variableValue", sound), ("variableText", caption), ("position", new Rect(100, 100, 200, 50)), ("color", Color.red));
            Action<GUISliderAction>(slider, 0, ("variableValue", volume), ("minValue", 0f), ("maxValue", 10f), ("position", new Rect(100, 300, 200, 20)),
                ("useStyle", true), ("styleSlider", new GUIStyle()), ("styleThumb", new GUIStyle()));
            Action<GUILabelAction>(label, 0, ("variableText", caption), ("position", new Rect(100, 50, 200, 50)));
            Action<GUITextAction>(text, 0, ("variableText", caption), ("position", new Rect(100, 400, 200, 50)));
            menu.SetActive(true);
            track.gameObject.SetActive(true);
            track.scene.Play();
            // GUI rects measure y down from the top of the screen while the pointer y counts up
            // from the bottom, so checkboxY hits the checkbox's middle row 125 and sliderY the
            // slider's middle row 310.
            float checkboxY = Screen.height - 125, sliderY = Screen.height - 310;

            Click(150, checkboxY, 150, checkboxY);
            Assert.Equal(true, sound.Value);
            Click(150, checkboxY, 150, checkboxY);
            Assert.Equal(false, sound.Value);
            // Pressed on the slider and released over the checkbox, the click does not toggle.
            Click(150, sliderY, 150, checkboxY);
            // A pointer y of 125 is near the bottom of the screen, away from the checkbox's rect,
            // so sound stays false.
            Click(150, 125, 150, 125);
            Assert.Equal(false, sound.Value);

            // Pressing at x 200, halfway along the 200-wide slider that starts at 100, sets 0.5 ×
            // 10 = 5.
            EngineHost.Press(200, sliderY);
            Run(1 / 30f);
            Assert.Equal(5f, volume.Value);
            // Dragging to x 250 gives 150 / 200 × 10 = 7.5 even with the pointer 100 below the
            // slider, so a held drag follows x off the rect.
            EngineHost.MovePointer(250, sliderY + 100);
            Run(1 / 30f);
            Assert.Equal(7.5f, volume.Value);
            EngineHost.Release();
            // After release, moving to the slider's left end leaves 7.5.
            EngineHost.MovePointer(100, sliderY);
            Run(0.1f);
            Assert.Equal(7.5f, volume.Value);
            Assert.Equal("Sound", caption.Value);
            // The text field left the caption unchanged, and the GUI clips keep the scene playing
            // rather than resolving it.
            Assert.Equal(SceneState.Play, track.scene.State);
        }

        [Fact]
        public void ManagerActions_WaitForAGUIButtonPlayASoundAndEaseTheTimeScale()
        {
            // The audio and time managers are created before the stage plays; the checks read
            // Time.timeScale and AudioManager's playing objects.
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Universe/AudioManager"));
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Universe/TimeManager"));
            StageTrack track = NewStage("Shop");
            StageTrack slow = Track(track.actor);
            ConditionClip buyButton = Condition<GUIButtonCondition>(track, 0, ("position", new Rect(0, 0, 200, 100)));
            // The sound clip shares the button condition's track, while the time-scale clip has
            // its own track and runs without waiting for the click.
            ActionClip kaching = Action<AudioAction>(track, 75, ("audioItem", Resources.Load<AudioItem>("Audio/Items/SFX_Buy")));
            ActionClip slowMotion = Action<TimeScaleAction>(slow, 0, ("time", 0.5f), ("scale", 0.5f));
            track.gameObject.SetActive(true);
            track.scene.Play();

            Run(0.3f);
            // At 0.3 s into a 0.5 s ease from 1 to 0.5, a linear ease gives 1 - 0.5 × 0.6 = 0.7.
            Assert.InRange(Time.timeScale, 0.6f, 0.8f);
            Run(0.3f);
            Assert.True(slowMotion.Resolved);
            Assert.Equal(0.5f, Time.timeScale);
            // No sound plays before the button is clicked.
            Assert.Empty(AudioManager.GetPlayingAudioObjects());
            // Pointer y Screen.height - 50 is GUI row 50, inside the button's rect (0, 0, 200,
            // 100).
            Click(100, Screen.height - 50, 100, Screen.height - 50);
            Run(1 / 30f);
            Assert.True(buyButton.Resolved);
            Assert.Single(AudioManager.GetPlayingAudioObjects());
            // The sound has started but its clip stays unresolved while it plays; 1.1 s later the
            // whole scene is resolved.
            Assert.False(kaching.Resolved);
            Run(1.1f);
            Assert.Equal(SceneState.Resolved, track.scene.State);
        }

        /// <summary>Presses at one screen point, releases at another a frame later.</summary>
        void Click(float x, float y, float releaseX, float releaseY)
        {
            EngineHost.Press(x, y);
            Run(1 / 30f);
            // The press gets a frame of its own first; the pointer then moves before release so
            // the release lands at the second point, which lets a test press inside one rect and
            // release in another.
            EngineHost.MovePointer(releaseX, releaseY);
            EngineHost.Release();
            Run(1 / 30f);
        }
    }
}
