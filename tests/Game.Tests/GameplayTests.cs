/*
 * Each test builds its objects in code, advances time and then checks the result. Run advances
 * time by a span and FrameLoop.Step by one frame. The frame loop is reset before each test.
 * TimeScaler, EventObserver and MissionManager come from Singleton and carry over from test to
 * test. Nodes and factories are often kept inactive while they are wired and activated afterwards,
 * so their start-up code sees their fields already set.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.Loopback;

namespace Game.Tests {
	/// <summary>
	/// Gameplay rules of the first commit on the engine stand-in: time scaling, the action-state
	/// machine, the FSM node graphs, the event bus and the mission timer.
	/// </summary>
	[Collection("Engine")]
	public class GameplayTests {
		public GameplayTests() { FrameLoop.Reset(); }

		// ---- TimeScaler

		[Fact]
		public void TimeScalerPausesAndSlowsTimeUntilTheItemsEnd() {
			TimeScaler scaler = Singleton<TimeScaler>.Instance;
			// A pause shows in Time.timeScale only after a frame step, so each check follows a
			// Step.
			scaler.Pause();
			FrameLoop.Step();
			Assert.True(scaler.Paused());
			Assert.Equal(scaler.pauseScale, Time.timeScale);
			scaler.Unpause();
			FrameLoop.Step();
			Assert.False(scaler.Paused());
			Assert.Equal(1f, Time.timeScale);

			// A melee slow-motion item lasts its duration in real time, then the scale goes back to 1.
			scaler.AddTimeScale("melee", scaler.meleeScale, scaler.meleeDuration);
			// The scale item takes effect on the next frame.
			FrameLoop.Step();
			Assert.Equal(scaler.meleeScale, Time.timeScale);
			// The extra 0.2 s takes the run past meleeDuration, so the item has ended.
			Run(scaler.meleeDuration + 0.2f);
			Assert.Equal(1f, Time.timeScale);
		}

		// ---- the bit-flag action-state machine (StateMachine.cs)

		[Fact]
		public void ActionStatesHonourForbiddenTransitionsAndExpire() {
			StateMachine machine = new GameObject("actions").AddComponent<StateMachine>();
			// Keys and states are bit values. State 2's forbiddenTransitions mask of 1 bars
			// entering it while state 1 is set. A duration of -1 keeps a state until it is ended,
			// while state 4 ends itself after 0.5 s.
			var defs = new Dictionary<int, StateMachine.StateDef> {
				{ 1, new StateMachine.StateDef { state = 1, duration = -1 } },
				{ 2, new StateMachine.StateDef { state = 2, forbiddenTransitions = 1, duration = -1 } },
				{ 4, new StateMachine.StateDef { state = 4, duration = 0.5f } },
			};
			var entered = new List<int>();
			var exited = new List<int>();
			machine.Init(defs, s => entered.Add(s), s => exited.Add(s));

			Assert.True(machine.AttemptSetState(1));
			// Refused because state 1 is set and state 2 forbids it, so 2 is never added to
			// entered.
			Assert.False(machine.AttemptSetState(2));
			Assert.True(machine.AttemptSetState(4));
			// States combine as bits: 1 | 4 is 5, and InState holds while both are set.
			Assert.True(machine.InState(1 | 4));
			Assert.Equal(new[] { 1, 4 }, entered);

			// 0.7 s passes state 4's 0.5 s, so only state 4 ends and the exit callback sees just
			// 4; state 1 stays.
			Run(0.7f);
			Assert.False(machine.InState(4));
			Assert.True(machine.InState(1));
			Assert.Equal(new[] { 4 }, exited);

			machine.AttemptEndState(1);
			// With state 1 ended, nothing that state 2 forbids is set.
			Assert.True(machine.AttemptSetState(2));
		}

		// ---- FSM graphs of first-commit states and transitions

		static T Node<T>(Transform parent, string name) where T : Component {
			// New nodes start inactive, so only the node the machine makes current runs.
			GameObject node = new GameObject(name);
			node.SetActive(false);
			node.transform.parent = parent;
			return node.AddComponent<T>();
		}

		[Fact]
		public void FsmActivatesOnlyTheCurrentNodeAndFollowsItsTransitions() {
			// Waiting moves to Paused after 0.5 s. Paused moves back after 0.5 s even while the
			// game is paused. The RESET interrupt jumps to Waiting from any node.
			GameObject root = new GameObject("fsm");
			FSM.StateMachine machine = root.AddComponent<FSM.StateMachine>();
			FSM.EmptyState waiting = Node<FSM.EmptyState>(root.transform, "Waiting");
			FSM.PauseGameState paused = Node<FSM.PauseGameState>(root.transform, "Paused");
			FSM.TimedTransition timed = waiting.gameObject.AddComponent<FSM.TimedTransition>();
			timed.waitTime = 0.5f;
			timed.nextState = paused;
			FSM.TimedTransition resume = paused.gameObject.AddComponent<FSM.TimedTransition>();
			resume.waitTime = 0.5f;
			resume.ignorePause = true;
			resume.nextState = waiting;
			machine.interrupts.Add(new FSM.StateMachine.InterruptTarget { name = "RESET", state = waiting });
			TimeScaler scaler = Singleton<TimeScaler>.Instance;

			machine.StartAtState(waiting);
			// 0.3 s is short of Waiting's 0.5 s.
			Run(0.3f);
			Assert.True(waiting.gameObject.activeSelf);
			Assert.False(paused.gameObject.activeSelf);

			// By 0.7 s the timed transition has fired, and the PauseGameState node has paused the
			// scaler.
			Run(0.4f);
			Assert.False(waiting.gameObject.activeSelf);
			Assert.True(paused.gameObject.activeSelf);
			Assert.True(scaler.Paused());

			// The pause node counts in unscaled time; leaving it unpauses, and re-entering the
			// waiting node restarts its timer.
			Run(0.3f);
			Assert.True(paused.gameObject.activeSelf);
			// After 0.7 s in Paused its 0.5 s is over. The transition counts while the game is
			// paused because ignorePause is set.
			Run(0.4f);
			Assert.True(waiting.gameObject.activeSelf);
			Assert.False(scaler.Paused());

			// Waiting's timer restarted when the node was entered, so 0.7 s later the machine has
			// moved to Paused again.
			Run(0.7f);
			Assert.True(paused.gameObject.activeSelf);
			// The interrupt switches nodes at once, with no frame step, and leaving Paused
			// unpauses.
			machine.Interrupt("RESET");
			Assert.True(waiting.gameObject.activeSelf);
			Assert.False(scaler.Paused());

			// Once the machine is stopped, no node is active, and the timed transitions no longer
			// fire over the next second.
			machine.StopRunning();
			Run(1f);
			Assert.False(waiting.gameObject.activeSelf);
			Assert.False(paused.gameObject.activeSelf);
		}

		[Fact]
		public void FsmMessagesMoveTheGraphOnlyFromTheStateThatWaitsForThem() {
			// Idle goes to Attack on FIRE_ATTACK, and Attack goes to Follow on ATTACK_HIT.
			GameObject root = new GameObject("chain attack");
			FSM.StateMachine machine = root.AddComponent<FSM.StateMachine>();
			FSM.EmptyState idle = Node<FSM.EmptyState>(root.transform, "Idle");
			FSM.EmptyState attack = Node<FSM.EmptyState>(root.transform, "Attack");
			FSM.EmptyState follow = Node<FSM.EmptyState>(root.transform, "Follow");
			FSM.MessageTransition fire = idle.gameObject.AddComponent<FSM.MessageTransition>();
			fire.message = "FIRE_ATTACK";
			fire.nextState = attack;
			FSM.MessageTransition hit = attack.gameObject.AddComponent<FSM.MessageTransition>();
			hit.message = "ATTACK_HIT";
			hit.nextState = follow;

			machine.StartAtState(idle);
			// ATTACK_HIT is sent while Idle is current and matches none of Idle's transitions. It
			// is dropped, not kept for later.
			machine.SendFSMMessage("ATTACK_HIT");
			Run(0.1f);
			Assert.True(idle.gameObject.activeSelf);
			machine.SendFSMMessage("FIRE_ATTACK");
			Run(0.1f);
			Assert.True(attack.gameObject.activeSelf);
			// With no message, Attack stays current.
			Run(0.1f);
			Assert.True(attack.gameObject.activeSelf);
			machine.SendFSMMessage("ATTACK_HIT");
			Run(0.1f);
			Assert.True(follow.gameObject.activeSelf);
		}

		// ---- the event bus reaching the stat tracker

		[Fact]
		public void EventObserverFeedsThePlayerStatTrackerUntilItIsDestroyed() {
			PlayerStatTracker stats = new GameObject("stats").AddComponent<PlayerStatTracker>();
			// One step lets the tracker start and hook onto the observer before any events are
			// raised.
			FrameLoop.Step();
			EventObserver events = Singleton<EventObserver>.Instance;

			events.PlayerAttacked(AttackType.Melee);
			events.PlayerAttacked(AttackType.Melee);
			events.PlayerAttacked(AttackType.Ranged);
			events.PlayerDied(new AttackInfo());
			// The two melee attacks, the ranged one and the death all show in the tracker's stats
			// at once, with no step.
			var mission = stats.GetMissionStats();
			Assert.Equal(2, mission.MeleeAttacks);
			Assert.Equal(1, mission.RangedAttacks);
			Assert.True(mission.PlayerDied);

			// Destroy completes on the next step, and the new tracker gets its own step to start.
			Object.Destroy(stats.gameObject);
			FrameLoop.Step();
			PlayerStatTracker other = new GameObject("other").AddComponent<PlayerStatTracker>();
			FrameLoop.Step();
			events.PlayerAttacked(AttackType.Ranged);
			// The new tracker counts the later ranged attack, while the destroyed one keeps its
			// earlier count of 1.
			Assert.Equal(1, other.GetMissionStats().RangedAttacks);
			Assert.Equal(1, stats.GetMissionStats().RangedAttacks);
		}

		[Fact]
		public void ObstacleFactoryPenalisesEachPickUntilThePenaltyWearsOff() {
			GameObject desert = new GameObject("desert");
			// The factory's object stays inactive until the rocks group is in its list, and only
			// then is it activated.
			desert.SetActive(false);
			TF2Environment.ObstacleFactory factory = desert.AddComponent<TF2Environment.ObstacleFactory>();
			WeightedObject rocks = new WeightedObject { gameObject = new GameObject("rocks"), weight = 1f, penaltyDecayTime = 1f };
			rocks.gameObject.AddComponent<TF2Environment.ObstacleGroup>().tags.Add(TF2Environment.ObstacleTag.Baseline);
			factory.obstacleGroups.Add(rocks);
			desert.SetActive(true);
			factory.SetCacheObject(new InstanceCache(desert));
			List<TF2Environment.ObstacleTag> allowed = new List<TF2Environment.ObstacleTag> { TF2Environment.ObstacleTag.Baseline };

			Assert.NotNull(factory.GetObstacleGroupForTags(allowed));
			Assert.NotNull(factory.GetObstacleGroupForTags(allowed));
			// Two picks drop the weight from 1 to 1/3. The expected weights fit 1/(1 + picks still
			// in effect): two picks give 1/3, one gives 1/2 and none gives 1.
			Assert.Equal(1f / 3f, rocks.weight, 3);
			// An empty tag list allows no group, so nothing is picked.
			Assert.Null(factory.GetObstacleGroupForTags(new List<TF2Environment.ObstacleTag>()));
			// After 1.1 s one pick's penalty has worn off, leaving 1/2; after another second both
			// have, leaving 1.
			Run(1.1f);
			Assert.Equal(0.5f, rocks.weight, 3);
			Run(1f);
			Assert.Equal(1f, rocks.weight, 3);
		}

		// ---- the track streamer with one environment of 50-unit pieces

		[Fact]
		public void TrackIsLaidToTheHorizonDressedAndRecycledBehind() {
			GameObject rocks = new GameObject("rocks");
			rocks.AddComponent<TF2Environment.ObstacleGroup>().tags.Add(TF2Environment.ObstacleTag.Baseline);
			// The rocks group has one child to place.
			new GameObject("rock").transform.parent = rocks.transform;

			// A piece 50 units long: its exit sits at z 50, where the next piece starts. It has
			// one obstacle slot, the Baseline tag and one spawn point.
			Segment piece = new GameObject("piece").AddComponent<Segment>();
			piece.exit = new GameObject("exit").AddComponent<SegmentExit>();
			piece.exit.transform.parent = piece.transform;
			piece.exit.transform.localPosition = new Vector3(0f, 0f, 50f);
			GameObject slot = new GameObject("slot");
			slot.transform.parent = piece.transform;
			piece.obstacleSlots.Add(slot.transform);
			piece.obstacleTags.Add(TF2Environment.ObstacleTag.Baseline);
			new GameObject("spawn").AddComponent<EnemySpawnPoint>().transform.parent = piece.transform;

			GameObject desert = new GameObject("desert");
			desert.AddComponent<TF2Environment.EnvRenderSettings>();
			desert.AddComponent<SegmentFactory>().segments.Add(piece);
			desert.AddComponent<TF2Environment.ObstacleFactory>().obstacleGroups.Add(new WeightedObject { gameObject = rocks, weight = 1f });
			TF2Environment.Environment environment = desert.AddComponent<TF2Environment.Environment>();

			GameObject world = new GameObject("world");
			// The world object stays inactive while the environment, path and start exit are set,
			// then is activated with them in place.
			world.SetActive(false);
			TF2Environment.EnvironmentSystem system = world.AddComponent<TF2Environment.EnvironmentSystem>();
			system.environments = new List<TF2Environment.Environment> { environment };
			PathManager path = world.AddComponent<PathManager>();
			path.environment = system;
			path.startExit = new GameObject("start").AddComponent<SegmentExit>();
			// Pieces are laid until they cover the horizon 200 units ahead. Pieces more than 60
			// units behind the run distance are given back.
			path.farHorizon = 200f;
			path.keepBehind = 60f;
			world.SetActive(true);
			Run(0.1f);

			// Pieces reach past the horizon, each with its obstacles and a free spawn point.
			Segment[] laid = path.GetComponentsInChildren<Segment>();
			// The pieces sit at z 0, 50, 100 and 150. The last one ends at 200, the horizon, so
			// four pieces are enough.
			Assert.Equal(4, laid.Length);
			Assert.Equal(new Vector3(0f, 0f, 150f), laid[3].transform.position);
			Assert.Same(laid[1], laid[0].exit.nextSegment);
			// Each piece gets one obstacle group in its slot and one unused spawn point.
			Assert.Equal(4, path.GetComponentsInChildren<TF2Environment.ObstacleGroup>().Length);
			Assert.Equal(4, path.AllUnusedSpawnPoints().Count);

			// Running 150 on lays three more pieces and gives the first one back to the pool.
			path.Run(150f);
			// At run distance 150 the horizon is 350, so pieces are laid up to the one at 300. The
			// piece at 0 ends at 50, more than 60 behind 150, so it goes back to the pool. The
			// piece at 50 ends at 100 and stays, which leaves six pieces from 50 to 300.
			laid = path.GetComponentsInChildren<Segment>();
			Assert.Equal(6, laid.Length);
			Assert.Equal(50f, laid[0].transform.position.z);
			Assert.Equal(300f, laid[5].transform.position.z);
			Assert.Equal(6, path.AllUnusedSpawnPoints().Count);
			// On this straight track, the place for distance 150 is at z 150.
			Assert.Equal(new Vector3(0f, 0f, 150f), path.PlaceForDistance(path.runDistance).position);
		}

		// ---- the mission clock

		[Fact]
		public void MissionTimerCountsDownAndSwitchesToBufferTime() {
			MissionManager missions = Singleton<MissionManager>.Instance;
			// A boss mission with 2 s of mission time and 4 s of buffer time.
			missions.IsBossMission = true;
			missions.Timer.TotalMissionTime = 2f;
			missions.Timer.BufferTime = 4f;
			missions.MissionReady(null);
			Run(0.5f);
			// The mission is only ready, not started, so the clock still holds its full 2 s.
			Assert.Equal(2f, missions.Timer.TimeRemaining, 3);

			missions.StartMission();
			Run(1f);
			// One of the two seconds is gone, leaving 1 s and half the bar.
			Assert.Equal(1f, missions.Timer.TimeRemaining, 2);
			Assert.Equal(0.5f, missions.Timer.PercentTimeRemaining(), 2);

			// Meeting the objective replaces the rest of the clock with the buffer; the bar goes on
			// from where it was.
			missions.ObjectiveMet();
			// Switching to buffer time sets 4 s left, whatever remained of the 1 s.
			Assert.Equal(4f, missions.Timer.TimeRemaining, 3);
			Run(2f);
			// The bar stood at 0.5 when the buffer began. With 2 of the buffer's 4 s gone, it
			// stands at 0.5 × 2/4 = 0.25.
			Assert.Equal(0.25f, missions.Timer.PercentTimeRemaining(), 2);

			// A boss mission does not end when time runs out.
			Run(3f);
			Assert.True(missions.Timer.TimeRemaining <= 0f);
			// The mission is still in progress after its time has run out.
			Assert.True(missions.inProgress);
			missions.QuitMission();
			// Quitting stops the clock.
			Assert.False(missions.Timer.Started);
		}
	}
}
