using System;
using UnityEngine;

namespace LanteNo
{
    /// <summary>
    /// Each state receives the owning entity on every call, so one state instance can serve many
    /// entities.
    /// </summary>
    public abstract class State
	{
		public abstract void Enter(BaseGameEntity entity);

		public abstract void Execute(BaseGameEntity entity);

		public abstract void ExecuteInFixedUpdate(BaseGameEntity entity);

		public abstract void Exit (BaseGameEntity entity);

		public abstract bool OnMessage (BaseGameEntity entity, Telegram message);



	}

	public class StateMachine
	{

		private BaseGameEntity owner;
		
		/// <summary>
		/// The current state
		/// </summary>
		private State	mCurrentState;

		/// <summary>
		/// The previous state
		/// </summary>
		private State	mPreviousState;

		/// <summary>
		/// Global state callend every cycle.
		/// </summary>
		private State	mGlobalState;




		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="owner">Owner entity</param>
	    public StateMachine(BaseGameEntity owner)
		{
			this.owner			= owner;
			this.mCurrentState	= null;
			this.mPreviousState	= null;
			this.mGlobalState	= null;
		}


		#region Getters & Setters
		/// <summary>
		/// Gets or sets the current state.
		/// </summary>
		/// <value>The current state.</value>
		public State CurrentState
		{
			get { return this.mCurrentState; }
			set { this.mCurrentState = value; }
		}

		/// <summary>
		/// Gets or sets the global state.
		/// </summary>
		/// <value>The global state.</value>
		public State GlobalState
		{
			get { return this.mGlobalState; }
			set { this.mGlobalState = value; }
		}

		/// <summary>
		/// Gets or sets the previous state.
		/// </summary>
		/// <value>The previous state.</value>
		public State PreviousState
		{
			get { return this.mPreviousState; }
			set { this.mPreviousState = value; }
		}
		#endregion


		#region State machine handling

		/// <summary>
		/// Update the state machine (executes states)
		/// </summary>
		public void Update()
		{
			// The global state runs before the current state on each cycle.
			if (this.mGlobalState != null)
			{
				this.mGlobalState.Execute(owner);
			}

			if (this.mCurrentState != null)
			{
				this.mCurrentState.Execute(owner);
			}
		}

		public void FixedUpdate()
		{
			if (this.mGlobalState != null)
			{
				this.mGlobalState.ExecuteInFixedUpdate(owner);
			}

			if (this.mCurrentState != null)
			{
				this.mCurrentState.ExecuteInFixedUpdate(owner);
			}
		}

		/// <summary>
		/// Handle message
		/// </summary>
		/// <param name="msg">Message to handle</param>
		public bool HandleMessage(Telegram msg)
		{
			// The current state sees a message first; the global state gets it only if the current
			// one does not handle it.
			if (this.mCurrentState != null && this.mCurrentState.OnMessage(owner, msg))
            {
				return true;
			}
		
			if (this.mGlobalState != null && this.mGlobalState.OnMessage(owner, msg))
            {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Tranlates to a new state exiting the current and entering the new one.
		/// </summary>
		/// <param name="newState">New state</param>
		public void ChangeState(State newState)
		{
			// Logged and ignored, so the current state stays.
			if (newState == null)
			{
				Debug.LogError("Trying to assign a null state to current");
				return;
			}

			// The old state is saved before Exit so RevertToPreviousState can return to it.
			this.mPreviousState = this.mCurrentState;
			if (this.mCurrentState != null)
			{
				this.mCurrentState.Exit(owner);
			}

			this.mCurrentState = newState;
			this.mCurrentState.Enter(owner);
		}

		/// <summary>
		/// Reverts to the previous state
		/// </summary>
		public void RevertToPreviousState()
		{
			this.ChangeState(this.mPreviousState);
		}

		/// <summary>
		/// Check if it's in the current state
		/// </summary>
		/// <param name="state">The new state</param>
		/// <returns><c>true</c> if is in the state, <c>false</c> otherwise.</returns>
		public bool IsInState(Type state)
		{
			if (this.mCurrentState == null)
            {
                return false;
            }

			// Compares the exact type, so a subclass of the given type does not count.
			if (mCurrentState.GetType() == state)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Matches by runtime type only, so any instance of the same state class counts.
		/// </summary>
		public bool WasInState(State state)
		{
			if (mPreviousState == null)
			{
                return false;
            }

			if (mPreviousState.GetType() == state.GetType())
            {
				return true;
			}

			return false;	
		}

		/// <summary>
		/// Gets the name of current state.
		/// </summary>
		/// <returns>The name of current state.</returns>
		private string GetNameOfCurrentState()
        {
			return mCurrentState.GetType().Name;
		}
		#endregion
	}

}
