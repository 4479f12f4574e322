/*
 * Keeps live entities by channel, each channel a map from entity ID to entity, behind one shared
 * instance. Entities register on the broadcast channel by default. ID lookups and the
 * parameterless list read only that channel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanteNo
{
	public class EntityManager
	{
		private Dictionary<MessageChannel,Dictionary<int, BaseGameEntity>> mEntityMap = new Dictionary<MessageChannel, Dictionary<int, BaseGameEntity>>();
		
		public EntityManager()
		{

		}

		#region singleton
		private static EntityManager sInstance = new EntityManager();

		public static EntityManager Instance()
		{
			return sInstance;
		}
		#endregion
		public void RegisterEntity ( BaseGameEntity newEntity)
		{
			RegisterEntity(MessageChannel.BROADCAST_CHANNEL, newEntity);
		}

		public void RegisterEntity (MessageChannel channel, BaseGameEntity newEntity)
		{
			if(!mEntityMap.ContainsKey(channel))
			{
				mEntityMap.Add(channel, new Dictionary<int, BaseGameEntity>());
			}
			// Dictionary.Add throws if this ID is already registered on this channel.
			mEntityMap[channel].Add(newEntity.ID, newEntity);
		}

		public BaseGameEntity GetEntityFromID (int id)
		{
			// The indexer throws KeyNotFoundException if the broadcast channel does not exist,
			// e.g. before any entity has registered or after Reset().
			if(mEntityMap[MessageChannel.BROADCAST_CHANNEL].ContainsKey(id))
			{
				return mEntityMap[MessageChannel.BROADCAST_CHANNEL][id];
			}
			return null;
		}

		public void UnregisterEntity (BaseGameEntity pEntity)
		{
			// Removes the ID from every channel it appears in; channels left empty stay in the
			// map.
			foreach(Dictionary<int, BaseGameEntity> dict in mEntityMap.Values)
			{
				if(dict.ContainsKey(pEntity.ID))
				{
					dict.Remove(pEntity.ID);
				}
			}
		}

		public void UnregisterEntity (MessageChannel channel, BaseGameEntity pEntity)
		{
			// Here the channel must already exist, or the indexer throws.
			if(mEntityMap[channel].ContainsKey(pEntity.ID))
				mEntityMap[channel].Remove(pEntity.ID);
		}


		public void Reset ()
		{
			// Drops every channel, broadcast included, whereas Reset(channel) only empties one.
			mEntityMap.Clear();
		}

		public void Reset (MessageChannel channel)
		{
			if(mEntityMap.ContainsKey(channel))
				mEntityMap[channel].Clear();
		}

		public List<BaseGameEntity> GetListOfEntities ()
		{
			// Returns a copy, so callers may register or unregister entities while iterating it.
			return new List<BaseGameEntity>(mEntityMap[MessageChannel.BROADCAST_CHANNEL].Values);
		}

		public List<BaseGameEntity> GetListOfEntities (MessageChannel channel)
		{
			if(mEntityMap.ContainsKey(channel))
				return new List<BaseGameEntity>(mEntityMap[channel].Values);
			return new List<BaseGameEntity>();
		}
	}
}
