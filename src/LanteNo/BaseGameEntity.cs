/*
 * Base for game objects driven by a state machine and addressable by messages. In Awake each
 * entity takes the next numeric ID from a static counter, builds its StateMachine and registers
 * with the EntityManager singleton; OnDestroy unregisters it. Update and FixedUpdate forward to
 * the machine, and incoming telegrams reach it through HandleMessage. Subclasses that override the
 * Unity methods need to call the base versions to keep this wiring.
 */
using UnityEngine;


namespace LanteNo
{
	public abstract class BaseGameEntity : MonoBehaviour
	{
		#region identity
		/// <summary>
		/// Unique per entity until ResetNextValidID sets the counter back to 0.
		/// </summary>
		private int		  mID;
		public int ID{get {return mID;}}
		#endregion

		#region trigger state
		protected bool    mTag;
		public bool Tagged{get{return mTag;}}

		protected bool    mReadyForTriggerUpdate;
		#endregion

		#region entity lifespan state
		protected bool    mAlive;
		#endregion

		#region FSM
		protected StateMachine	mFSM;
		public StateMachine FSM{get{return mFSM;}}

		#endregion

		protected float mTime;

		#region entity type
		protected EntityType	mType;
		#endregion


		protected BaseGameEntity()
		{
		}



		#region Unity ovveride method


		public virtual void Awake ()
		{
			mType = EntityType.DEFAULT_ENTITY_TYPE;
			mID = NextValidID();
			mFSM = new StateMachine(this);
			EntityManager.Instance().RegisterEntity(this);

		}

		public virtual void Start()
		{
			mTag = false;
			mReadyForTriggerUpdate = false;
			mAlive = true;
			// The timer starts at 30 seconds, not 0, so GetTime reads 30 until ResetTimer sets it
			// to 0; it then grows by the frame time in each Update.
			mTime = 30f;
		}

		public virtual void Update ()
		{
			mTime += Time.deltaTime;
			mFSM.Update ();
		}


		public virtual void FixedUpdate ()
		{
			mFSM.FixedUpdate();
		}

		private void OnDestroy ()
		{
			EntityManager.Instance().UnregisterEntity(this);
		}
		#endregion

		private static int sNextValidID = 0;
		private int NextValidID()
		{
			// Post-increment returns the current counter and then advances it. The first entity
			// gets 0, and GetNextValidID reports the ID that the next entity will get.
			return sNextValidID++;
		}

		public virtual bool HandleMessage (LanteNo.Telegram msg)
		{
			return mFSM.HandleMessage(msg);
		}


		#region public methods
		public static int	GetNextValidID()
		{
			return sNextValidID;
		}

		/// <summary>
		/// After a reset, new entities reuse IDs from 0; registering one whose ID is still in
		/// EntityManager's map throws, because Dictionary.Add rejects duplicate keys.
		/// </summary>
		public static void	ResetNextValidID()
		{
			sNextValidID = 0;
		}


		#region Trigger methods

		public void	Tag()
		{
			mTag = true;
		}

		public void UnTag()
		{
			mTag = false;
		}

		#endregion

		#region timer methods
		public float GetTime()
		{
			return mTime;
		}
		public void ResetTimer()
		{
			mTime = 0.0f;
		}
		#endregion

		public EntityType GetEntityType()
		{
			return mType;
		}


		public virtual void ChangeState(State newState)
		{
			mFSM.ChangeState(newState);
		}
		public void RevertToPreviousState()
		{
			mFSM.RevertToPreviousState();
		}
		#endregion
	}

}
