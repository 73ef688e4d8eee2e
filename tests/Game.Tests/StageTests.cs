/*
 * Tests that build Stage timelines in code, activate the objects involved, advance time with Run
 * and check stage states, spawned actors, particle systems and variables. Each test first wires
 * clips onto StageTrack objects with the Action and Condition helpers, and only then calls
 * SetActive(true), so every stage starts with its clips in place. The tests cover four areas:
 * clips play in timeline order, a PlaySceneAction's stage reaching Resolved is visible to other
 * logic, condition clips either block or are skipped, and checkpoint jumps move playback. Clip
 * placement is also checked: clips snap to each other, refuse overlaps and drop unused
 * checkpoints, and a copied clip runs its own action.
 */
using System;
using System.Linq;
using Events;
using Logic;
using Stage;
using UnityEngine;
using Variable;
using Xunit;

namespace Game.Tests
{
    /// <summary>J50: a Stage plays its clips in timeline order, waits on or skips its conditions, jumps to checkpoints.</summary>
    public class StageTests : DesignerTest
    {
        /// <summary>
        /// SpawnAction is fetched by name from the assembly that holds LogicAction, so this test
        /// refers to it only as a Type; Assembly.GetType returns null if no type has that name.
        /// </summary>
        static readonly Type SpawnAction = typeof(LogicAction).Assembly.GetType("Logic.SpawnAction");

        [Fact]
        public void PlaySceneAction_PlaysTheClipsInTimelineOrderThenTheStageIsDone()
        {
            GameObject template = new GameObject("Hero");
            GameObject fireworks = Off("Fireworks");
            ParticleSystem sparks = fireworks.AddComponent<ParticleSystem>();
            GameObject cutscene = Off("Cutscene");
            SpawnActor hero = cutscene.AddComponent<SpawnActor>();
            hero.Template = template;
            hero.spawnOnStart = false;
            StageTrack track = NewStage("Stage", hero);
            Stage.Stage stage = track.scene;
            LogicReference actor = new LogicReference { type = ReferenceType.Actor, actor = hero };
            // The spawn, the move and the unspawn sit at 0, 75 and 150, so one actor goes through
            // a full life in timeline order.
            Action(SpawnAction, track, 0, ("position", new Vector3(0, 5, 0)));
            Action<MoverAction>(track, 75, ("target", actor), ("translation", new Vector3(3, 0, 0)), ("motionTime", 1f));
            Action<UnspawnAction>(track, 150);
            // The second switch waits on the stage's Resolved state before starting the sparks, so
            // the sparks show that other logic can see when the stage ends.
            Switch(cutscene, null, s => new LogicAction[] { Block<PlaySceneAction>(cutscene, s, ("scene", stage)) });
            Switch(cutscene, s => Block<SceneStateCondition>(cutscene, s, ("scene", stage), ("state", SceneState.Resolved)),
                s => new LogicAction[] { Block<ParticlePlayAction>(cutscene, s, ("system", sparks), ("play", true)) });
            // All three objects are activated together, after every clip and switch is wired.
            foreach (GameObject go in new[] { fireworks, stage.gameObject, cutscene }) go.SetActive(true);

            Assert.Equal(SceneState.Stop, stage.State);
            // After 0.5 s the mover is partway through its 1-second, 3-unit translation, so x lies
            // between 1.3 and 1.5; y keeps the spawn height of 5.
            Run(0.5f);
            Assert.Equal(SceneState.Play, stage.State);
            GameObject spawned = hero.Instance;
            Assert.True(spawned != null && spawned != template);
            Assert.InRange(spawned.transform.position.x, 1.3f, 1.5f);
            Assert.Equal(5f, spawned.transform.position.y);
            Assert.False(sparks.isPlaying);
            // By 1.1 s the unspawn clip has removed the actor and the stage has Resolved; the
            // sparks are still off until the next step.
            Run(0.6f);
            Assert.True(spawned == null);
            Assert.Equal(SceneState.Resolved, stage.State);
            // The switch on the Resolved condition reacts one step after the stage resolves.
            Run(0.1f);
            Assert.True(sparks.isPlaying);
        }

        [Fact]
        public void ConditionClips_WaitForTheirConditionOrSkipIt()
        {
            GameObject door = Off("Door");
            EventRouter doorRouter = door.AddComponent<EventRouter>();
            GameObject ball = Off("Ball");
            BoxCollider ballCollider = ball.AddComponent<BoxCollider>();
            GameObject zone = Off("Zone");
            zone.AddComponent<EventRouter>();
            // Tagged gives the ball and the zone persistent IDs, so TriggerCondition can refer to
            // them through GameObjectReference.
            GameObjectReference ballRef = Tagged(ball), zoneRef = Tagged(zone);
            ParticleSystem doorFx = Add<ParticleSystem>("DoorFx"), goalFx = Add<ParticleSystem>("GoalFx"), skipFx = Add<ParticleSystem>("SkipFx");

            StageTrack opening = NewStage("Opening");
            Condition<ClickedCondition>(opening, 0, ("target", doorRouter));
            Action<ParticlePlayAction>(opening, 75, ("system", doorFx), ("play", true));
            StageTrack goal = NewStage("Goal");
            Condition<TriggerCondition>(goal, 0, ("target", ballRef), ("trigger", zoneRef));
            Action<ParticlePlayAction>(goal, 75, ("system", goalFx), ("play", true));
            StageTrack skip = NewStage("Skip");
            // Setting waitForCondition to false turns the Skip stage's click condition into a
            // pass-through, so its effect plays without any click.
            Condition<ClickedCondition>(skip, 0, ("target", doorRouter)).waitForCondition = false;
            Action<ParticlePlayAction>(skip, 75, ("system", skipFx), ("play", true));
            foreach (GameObject go in new[] { door, ball, zone, opening.gameObject, goal.gameObject, skip.gameObject }) go.SetActive(true);
            bool ballInZone = false;
            // Once ballInZone is set, each physics step sends OnTriggerStay to the zone with the
            // ball's collider, standing in for a real overlap.
            EngineHost.PhysicsStep += () => { if (ballInZone) zone.SendMessage("OnTriggerStay", ballCollider); };
            foreach (StageTrack track in new[] { opening, goal, skip }) track.scene.Play();

            // After 0.2 s only the Skip stage has moved on; Opening is still waiting for a click
            // and Goal for the trigger.
            Run(0.2f);
            Assert.True(skipFx.isPlaying);
            Assert.Equal(SceneState.Resolved, skip.scene.State);
            Assert.False(doorFx.isPlaying || goalFx.isPlaying);
            // OnMouseUpAsButton is what ClickedCondition on the door's EventRouter reacts to.
            door.SendMessage("OnMouseUpAsButton");
            Run(0.1f);
            Assert.True(doorFx.isPlaying);
            Assert.False(goalFx.isPlaying);
            ballInZone = true;
            Run(0.1f);
            Assert.True(goalFx.isPlaying);
            Assert.Equal(SceneState.Resolved, goal.scene.State);
        }

        /// <summary>The object's persistent ID, as the editor tags scene objects for GameObjectReference.</summary>
        static GameObjectReference Tagged(GameObject go)
        {
            // The new GUID is stored under ObjectID.TAG in the object's metadata, and the
            // GameObject is then returned through an implicit conversion to GameObjectReference.
            ObjectID id = ScriptableObject.CreateInstance<ObjectID>();
            id.ID = Guid.NewGuid();
            Metadata.GetComponent(go).Data[ObjectID.TAG] = id;
            return go;
        }

        [Fact]
        public void CheckpointJumps_MovePlayToTheirCheckpoint()
        {
            GameObject journal = Off("Journal");
            VariableBehaviour rewards = Variable(journal, VariableType.Integer, 0), laps = Variable(journal, VariableType.Integer, 0);
            ParticleSystem alarm = Add<ParticleSystem>("Alarm");
            VariableContainer one = Value(VariableType.Integer, 1);

            StageTrack quest = NewStage("Quest");
            // The empty shortcut clip jumps to the detour's end checkpoint, named Reward, so the
            // alarm clip is skipped and only the reward clip runs.
            ActionClip shortcut = Action<EmptyAction>(quest, 0);
            ActionClip detour = Action<ParticlePlayAction>(quest, 75, ("system", alarm), ("play", true));
            Action<ModifyVariableAction>(quest, 150, ("target", rewards), ("action", VariableAction.AdditionTo), ("reference1", VariableReference.Value), ("container1", one));
            detour.endCheckpoint.Name = "Reward";
            shortcut.output = StageClip.ClipOutput.JumpToCheckpoint;
            shortcut.jump = quest.scene.Checkpoints.Single(c => c.Name == "Reward");

            StageTrack loop = NewStage("Loop");
            // The lap clip jumps back to the loop's Origin each time it ends, so the Loop stage
            // never resolves.
            ActionClip lap = Action<ModifyVariableAction>(loop, 0, ("target", laps), ("action", VariableAction.AdditionTo), ("reference1", VariableReference.Value), ("container1", one));
            lap.output = StageClip.ClipOutput.JumpToCheckpoint;
            lap.jump = loop.scene.Origin;
            foreach (GameObject go in new[] { journal, quest.gameObject, loop.gameObject }) go.SetActive(true);
            quest.scene.Play();
            loop.scene.Play();

            // Ten steps of 1/30 s give 10 laps, one per step. In the same time the quest adds its
            // reward once and resolves.
            Run(10 / 30f);
            Assert.False(alarm.isPlaying);
            Assert.Equal(1, rewards.Value);
            Assert.Equal(SceneState.Resolved, quest.scene.State);
            Assert.Equal(10, laps.Value);
            Assert.Equal(SceneState.Play, loop.scene.State);
        }

        [Fact]
        public void ClipPlacement_SnapsRefusesOverlapsAndCleansUnusedCheckpoints()
        {
            StageTrack track = NewStage("Timeline");
            Stage.Stage stage = track.scene;
            // The second track shares the first track's actor, so its clips are placed on the same
            // stage and use the same checkpoints.
            StageTrack other = Track(track.actor);
            ActionClip a = Action<EmptyAction>(track, 0);
            // Asking for 82 still snaps b's start onto a's end checkpoint at 75.
            ActionClip b = Action<EmptyAction>(track, 82);
            Assert.Same(a.endCheckpoint, b.startCheckpoint);
            // Moving b to 40 would overlap a, which spans 0 to 75, so Move returns false and b
            // stays at 75.
            Assert.False(b.Move(40));
            Assert.Equal(75f, b.startCheckpoint.position);
            // A start of -20 on the other track snaps to the Origin, and the clip's end snaps to
            // a's end at 75.
            ActionClip c = Action<EmptyAction>(other, -20);
            Assert.Same(stage.Origin, c.startCheckpoint);
            Assert.Same(a.endCheckpoint, c.endCheckpoint);

            // After the move, 75 is still used by a and c, and 300 and 375 are b's new
            // checkpoints.
            Assert.True(b.Move(300));
            Assert.Equal(new[] { 0f, 75f, 300f, 375f }, stage.Checkpoints.Select(p => p.position));
            b.endCheckpoint.Name = "Finale";
            // The old start at 300 is dropped because nothing uses it. The end at 375 stays
            // because it has been named Finale.
            Assert.True(b.Move(500));
            Assert.Equal(new[] { 0f, 75f, 375f, 500f, 575f }, stage.Checkpoints.Select(p => p.position));
            Assert.Same(a.endCheckpoint, stage.PreviousCheckpoint(stage.Checkpoints[2]));
            Assert.Null(stage.PreviousCheckpoint(stage.Origin));

            ActionClip d = Action<EmptyAction>(other, 600);
            // Even with d's end set to 600, the move to 700 lays d out as 700 to 775, and the 600
            // checkpoint is dropped.
            d.endCheckpoint.position = 600;
            Assert.True(d.Move(700));
            Assert.Equal(new[] { 0f, 75f, 375f, 500f, 575f, 700f, 775f }, stage.Checkpoints.Select(p => p.position));
        }

        [Fact]
        public void CopiedActionClip_RunsItsOwnCopyOfTheAction()
        {
            GameObject box = Off("Box");
            StageTrack track = NewStage("Moves");
            StageTrack other = Track(track.actor);
            ActionClip right = Action<MoverAction>(track, 0, ("target", Ref(box)), ("translation", new Vector3(1, 0, 0)), ("motionTime", 0.5f));

            // Instantiate and then Copy give a clip on the same GameObject and Owner but with its
            // own action object, owned by the copy.
            ActionClip up = (ActionClip)right.Instantiate();
            up.Copy();
            Assert.Same(right.gameObject, up.gameObject);
            Assert.Same(right.Owner, up.Owner);
            Assert.NotSame(right.action, up.action);
            Assert.Same(up, up.action.Owner);
            Assert.Same(right, right.action.Owner);
            // Only the copy's translation changes, which proves the two actions are separate.
            Set(up.action, ("translation", new Vector3(0, 2, 0)));
            up.track = other;
            other.clips.Add(up);
            Assert.True(up.Move(0));
            foreach (GameObject go in new[] { box, track.gameObject }) go.SetActive(true);
            track.scene.Play();

            // Both clips start at 0 on parallel tracks, so after 1 s the box has moved about 1
            // along x and about 2 along y.
            Run(1f);
            Assert.Equal(SceneState.Resolved, track.scene.State);
            Assert.Equal(1f, box.transform.position.x, 0.1f);
            Assert.Equal(2f, box.transform.position.y, 0.2f);
        }
    }
}
