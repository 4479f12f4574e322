/*
 * Drives the message dispatcher and state machine through two helpers: Probe entities record each
 * message they receive, and Recorder states log enter, exit and the one message type they handle.
 * The tests cover dispatch to one entity, to a type, to a channel and with a delay, then telegram
 * equality, then state changes and reverts.
 */
using System.Collections.Generic;
using LanteNo;
using UnityEngine;
using Xunit;

public class LanteNoTests
{
	private class Probe : BaseGameEntity
	{
		public List<MessageType> received = new List<MessageType>();

		/// <summary>
		/// Recording before base.HandleMessage lets tests see every delivered message, handled or
		/// not.
		/// </summary>
		public override bool HandleMessage(Telegram msg)
		{
			received.Add(msg.Message);
			return base.HandleMessage(msg);
		}
	}

	private class Recorder : State
	{
		public readonly List<string> log;
		private readonly string name;
		private readonly MessageType handles;

		public Recorder(string name, MessageType handles, List<string> log)
		{
			this.name = name;
			this.handles = handles;
			this.log = log;
		}

		public override void Enter(BaseGameEntity entity) { log.Add("enter " + name); }
		public override void Execute(BaseGameEntity entity) { }
		public override void ExecuteInFixedUpdate(BaseGameEntity entity) { }
		public override void Exit(BaseGameEntity entity) { log.Add("exit " + name); }

		/// <summary>
		/// Returning false for any other type leaves the message unhandled, which the last test
		/// shows the global state then receives.
		/// </summary>
		public override bool OnMessage(BaseGameEntity entity, Telegram message)
		{
			if (message.Message != handles)
			{
				return false;
			}
			log.Add(name + " got " + message.Message);
			return true;
		}
	}

	private static Probe NewProbe()
	{
		return new GameObject("probe").AddComponent<Probe>();
	}

	[Fact]
	public void DispatchReachesOneEntityAllOfATypeOrAChannelAndDelayedOnlyWhenDue()
	{
		Run.Start(1);
		Probe a = NewProbe(), b = NewProbe(), c = NewProbe();
		MessageDispatcher dispatcher = MessageDispatcher.Instance();

		dispatcher.DispatchMessage(b.ID, MessageType.JUMP);
		Assert.Empty(a.received);
		Assert.Equal(new[] { MessageType.JUMP }, b.received);

		// The last argument decides whether sender a gets its own message: false leaves it out of
		// the type-wide RUN, and true includes it in FALL. The channel send below follows the same
		// rule.
		dispatcher.DispatchMessage(0, a.ID, EntityType.DEFAULT_ENTITY_TYPE, MessageType.RUN, null, false);
		Assert.Empty(a.received);
		Assert.Contains(MessageType.RUN, c.received);
		dispatcher.DispatchMessage(0, a.ID, EntityType.DEFAULT_ENTITY_TYPE, MessageType.FALL, null, true);
		Assert.Contains(MessageType.FALL, a.received);

		dispatcher.DispatchMessage(0, a.ID, MessageType.DIE, null, false, MessageChannel.BROADCAST_CHANNEL);
		Assert.DoesNotContain(MessageType.DIE, a.received);
		Assert.Contains(MessageType.DIE, b.received);
		dispatcher.DispatchMessage(MessageType.DOUBLE_JUMP, null, MessageChannel.BROADCAST_CHANNEL);
		Assert.All(new[] { a, b, c }, p => Assert.Contains(MessageType.DOUBLE_JUMP, p.received));

		Run.Do("wait 1");
		// These are sent at 1 second with a 0.5 delay. At 1.25 DispatchDelayedMessages still holds
		// them; at 1.75 they are due, and they go out only when it is called.
		dispatcher.DispatchMessage(0.5, -1, c.ID, MessageType.BOUNCE, null);
		dispatcher.DispatchMessage(0.5, -1, EntityType.DEFAULT_ENTITY_TYPE, MessageType.RUN_WATER, null, true);
		Run.Do("wait 0.25");
		dispatcher.DispatchDelayedMessages();
		Assert.DoesNotContain(MessageType.BOUNCE, c.received);
		Run.Do("wait 0.5");
		dispatcher.DispatchDelayedMessages();
		Assert.Contains(MessageType.BOUNCE, c.received);
		Assert.All(new[] { a, b, c }, p => Assert.Contains(MessageType.RUN_WATER, p.received));
	}

	[Fact]
	public void TelegramsAreEqualWithinAQuarterSecondAndNeverToNullOrAnotherType()
	{
		Telegram telegram = new Telegram(1.0, 1, 2, MessageType.RUN, null);
		// Times 1.0 and 1.2 differ by 0.2, under a quarter second, so they are equal; 1.0 and 1.3
		// differ by 0.3 and are not.
		Assert.True(telegram == new Telegram(1.2, 1, 2, MessageType.RUN, null));
		Assert.False(telegram == new Telegram(1.3, 1, 2, MessageType.RUN, null));
		Assert.False(telegram.Equals(null));
		Assert.False(telegram.Equals("RUN"));
		Assert.False(null == telegram);
	}

	[Fact]
	public void StateMachineChangesRevertsAndLetsTheGlobalStateSeeOnlyUnhandledMessages()
	{
		Run.Start(1);
		Probe probe = NewProbe();
		List<string> log = new List<string>();
		probe.FSM.GlobalState = new Recorder("global", MessageType.DIE, log);
		probe.ChangeState(new Recorder("first", MessageType.RUN, log));
		// No previous state exists yet, so reverting prints an error and adds nothing to the log.
		probe.RevertToPreviousState();
		Assert.True(Run.Saw("error: Trying to assign a null state to current"));
		probe.ChangeState(new Recorder("second", MessageType.DIE, log));
		Assert.Equal(new[] { "enter first", "exit first", "enter second" }, log);

		MessageDispatcher.Instance().DispatchMessage(probe.ID, MessageType.DIE);
		Assert.Equal("second got DIE", log[log.Count - 1]);

		probe.RevertToPreviousState();
		// Log holds 0 enter first, 1 exit first, 2 enter second and 3 second got DIE, so the
		// revert adds entries 4 and 5.
		Assert.Equal(new[] { "exit second", "enter first" }, log.GetRange(4, 2));
		MessageDispatcher.Instance().DispatchMessage(probe.ID, MessageType.DIE);
		// First handles only RUN, so DIE falls through to the global state.
		Assert.Equal("global got DIE", log[log.Count - 1]);
		MessageDispatcher.Instance().DispatchMessage(probe.ID, MessageType.RUN);
		Assert.Equal("first got RUN", log[log.Count - 1]);
	}
}
