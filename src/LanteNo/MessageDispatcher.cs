/*
 * Delivers telegrams to entities looked up by ID in EntityManager. Delivery happens either at once
 * through the receiver's HandleMessage or later from a list of delayed telegrams. A send first
 * resolves the receiver and silently drops the message when the ID is unknown. A delayed telegram
 * stores Time.time plus the delay and waits in priorityQ until DispatchDelayedMessages, which must
 * be called regularly, finds it due. The group overloads fan out to each matching entity through
 * the single-receiver form.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanteNo
{
	public class MessageDispatcher
	{
		/// <summary>
		/// A delay of 0 or less delivers synchronously during the call.
		/// </summary>
		public const double SEND_MSG_IMMEDIATELY = 0.0;
		public const object NO_ADDITIONAL_INFO = null;
		/// <summary>
		/// -1 never matches an entity ID, because IDs count up from 0.
		/// </summary>
		public const int SENDER_ID_IRRELEVANT = -1;

		/// <summary>
		/// Delayed telegrams, in the order they were sent; DispatchDelayedMessages sorts a copy by
		/// dispatch time.
		/// </summary>
		private List<Telegram> priorityQ;
		private MessageDispatcher()
		{
			priorityQ = new List<Telegram>();
		}

		#region singleton
		private static MessageDispatcher instance = new MessageDispatcher();

		/// <summary>
		/// The receiver's HandleMessage result is ignored, so unhandled messages are dropped
		/// without notice.
		/// </summary>
		private void Discharge(ref BaseGameEntity pReceiver, Telegram msg)
		{
			if(!pReceiver.HandleMessage(msg))
			{
			}
		}

		public static MessageDispatcher Instance()
		{
			return instance;
		}
		#endregion

		public void DispatchMessage( double delay, int sender, int receiver, MessageType msg, object extraInfo)
		{
			BaseGameEntity pReceiver = EntityManager.Instance().GetEntityFromID(receiver);
			if(pReceiver == null)
			{
				return;
			}

			// The dispatch time given here is 0; it is only set below, for delayed sends.
			Telegram telegram = new Telegram(0, sender, receiver, msg, extraInfo);
			if(delay <= 0.0)
			{
				Discharge(ref pReceiver, telegram);
			}
			else
			{
				double currentTime = Time.time;
				// e.g. sent at Time.time 10.0 with a delay of 2.0, the telegram is due once
				// Time.time passes 12.0.
				telegram.DispatchTime = currentTime + delay;
				
				priorityQ.Add(telegram);
			}
		}

		public void DispatchMessage( double delay, 
		                            int sender, 
		                            int receiver, 
		                            MessageType msg, 
		                            object extraInfo,
		                            MessageChannel channel
		                            )
		{
			BaseGameEntity pReceiver = EntityManager.Instance().GetEntityFromID(receiver);
			
			if (pReceiver == null)
			{
				return;
			}
			
			// Only this overload stores a channel on the telegram; the receiver lookup above still
			// searches the broadcast channel.
			Telegram telegram = new Telegram(0, sender, receiver, msg, extraInfo, channel);
			
			if (delay <= 0.0)
			{
				Discharge(ref pReceiver, telegram);
			}
			else
			{
				double currentTime = Time.time;
				
				telegram.DispatchTime = currentTime + delay;
				
				priorityQ.Add(telegram);
			}
		}

		public void DispatchMessage(double delay, 
		                            int sender,
		                            EntityType receiversType,
		                            MessageType msg,
		                            object extraInfo,
		                            bool includeSender)
		{
			// Receivers come from the broadcast channel and are filtered by entity type, and the
			// sender is skipped unless includeSender is set. Each one is sent through the
			// five-argument overload, so its telegram gets the broadcast channel.
			List<BaseGameEntity> entities = EntityManager.Instance().GetListOfEntities();
			foreach(BaseGameEntity entity in entities)
			{
				if(entity.GetEntityType() == receiversType)
				{
					if((entity.ID == sender) && (!includeSender))
						continue;
					DispatchMessage(delay, 
					                sender,
					                entity.ID,
					                msg,
					                extraInfo);
				}
			}
		}
		
		public void DispatchMessage(double delay, 
		                            int sender,
		                            MessageType msg,
		                            object extraInfo,
		                            bool includeSender,
		                            MessageChannel channel)
		{
			// Every entity on the given channel is sent the message, with no type filter; an
			// unknown channel yields an empty list and nothing is sent.
			List<BaseGameEntity> entities = EntityManager.Instance().GetListOfEntities(channel);
			foreach(BaseGameEntity entity in entities)
			{
				if(entity.ID == sender && !includeSender)
				   continue;
				DispatchMessage(delay, 
				                sender,
				                entity.ID,
				                msg,
				                extraInfo);
			}
		}

		public void DispatchMessage(int receiver, MessageType message)
		{
			DispatchMessage(SEND_MSG_IMMEDIATELY,
			                SENDER_ID_IRRELEVANT,
			                receiver,
			                message,
			                NO_ADDITIONAL_INFO);
		}

		public void DispatchMessage(int receiver, MessageType message, object extraInfo)
		{
			DispatchMessage(SEND_MSG_IMMEDIATELY,
			                SENDER_ID_IRRELEVANT,
			                receiver,
			                message,
			                extraInfo);
		}

		public void DispatchMessage(MessageType message, object extraInfo, MessageChannel channel)
		{
			// Sends immediately to every entity on the channel, the sender included.
			DispatchMessage(SEND_MSG_IMMEDIATELY, 
			                SENDER_ID_IRRELEVANT,
			                message,
			                extraInfo,
			                true,
			                channel);
		}

		public void DispatchDelayedMessages()
		{
			double currentTime = Time.time;
			// Works on a sorted copy, so priorityQ keeps its send order and delivered telegrams
			// can be removed from it while this loop runs.
			List<Telegram> queueTelegram = new List<Telegram>(priorityQ);
			
			TelegramComparer<Telegram> comparer = new TelegramComparer<Telegram>();
			queueTelegram.Sort(comparer);
			
			// Stops at the first telegram not yet due, and also at one whose time is 0 or less.
			// E.g. at Time.time 12.5 with telegrams due at 12.0 and 13.0, the first is delivered
			// and removed and the loop stops at the second.
			while((queueTelegram.Count > 0) && (queueTelegram[0].DispatchTime < currentTime)
			      && queueTelegram[0].DispatchTime > 0)
			{
				Telegram telegram = queueTelegram[0];
				// The receiver is looked up again at delivery time, since it may have been
				// destroyed after the message was queued.
				BaseGameEntity pReceiver = EntityManager.Instance().GetEntityFromID(telegram.Receiver);
				
				if (pReceiver != null)
					Discharge(ref pReceiver, telegram);
				
				// Removed even if the receiver is gone, so messages for destroyed entities are
				// discarded; by reference, since Equals matches other telegrams within a tolerance.
				priorityQ.RemoveAll(queued => ReferenceEquals(queued, telegram));
				queueTelegram.RemoveAt(0);
			}
		}


	}
}
