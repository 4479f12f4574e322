/*
 * Carries one message between entities: sender and receiver IDs, a message type, an optional
 * payload, a channel and the time it is due. Two telegrams are equal when sender, receiver and
 * type match and their dispatch times differ by less than a quarter second. The comparison
 * operators build on that equality.
 */
using UnityEngine;

namespace LanteNo
{
	public class Telegram
	{
		/// <summary>
		/// Tolerance in seconds for Equals; e.g. two otherwise matching telegrams due at 5.0 and
		/// 5.2 are equal, while 5.0 and 5.3 are not.
		/// </summary>
		private const double	smallestDelay = 0.25;

		private	int		sender;
		public int Sender { get { return sender; } set{ sender = value; } }
		private	int		receiver;
		public int Receiver { get { return receiver; } set { receiver = value; } }

		private	MessageType	message;
		public MessageType Message { get { return message; } set{ message = value; } }
		
		private double	dispatchTime;
		public double DispatchTime { get { return dispatchTime; } set {dispatchTime = value;} }

		private object	extraInfo;
		public object ExtraInfo { get { return extraInfo; } set{ extraInfo = value; } }

		private MessageChannel	channel;

		public Telegram(double pDispatchTime, 
		                int pSender, 
		                int pReceiver, 
		                MessageType pMessage, 
		                object pExtraInfo)
			:this(pDispatchTime, pSender, pReceiver, pMessage, pExtraInfo, MessageChannel.BROADCAST_CHANNEL)
		{
		}
		
		public Telegram(double pDispatchTime, 
		                int pSender,
		                int pReceiver, 
		                MessageType pMessage,
		                object pExtraInfo,
		                MessageChannel pChannel)
		{
			sender = pSender;
			receiver = pReceiver;
			message = pMessage;
			dispatchTime = pDispatchTime;
			extraInfo = pExtraInfo;
			channel = pChannel;
		}

		public Telegram()
			:this(-1.0, -1, -1, MessageType.NO_MESSAGE, null)
		{
		}

		public override bool Equals (object pMsg)
		{
			Telegram msg = pMsg as Telegram;
			if (ReferenceEquals(msg, null))
				return false;

			return (
			        System.Math.Abs(DispatchTime - msg.DispatchTime) < smallestDelay &&
			        Sender == msg.Sender &&
			        Receiver == msg.Receiver &&
			        Message == msg.Message);
		}

		/// <summary>
		/// Leaves out the dispatch time, which Equals compares only within a tolerance.
		/// </summary>
		public override int GetHashCode ()
		{
			return System.HashCode.Combine(sender, receiver, message);
		}

		public static bool operator ==(Telegram msg1, Telegram msg2)
		{
			// Calls the static object.Equals, which gives true when both operands are null and
			// false when only one is, before it reaches the override.
			return Equals(msg1, msg2);
		}
		public static bool operator !=(Telegram msg1, Telegram msg2)
		{
			return !Equals(msg1, msg2);
		}
		public static bool operator <(Telegram msg1, Telegram msg2)
		{
			// Telegrams that are equal within the tolerance are neither less nor greater; e.g.
			// times 5.0 and 5.1 give false both ways.
			if(msg1 == msg2)
				return false;
			return msg1.DispatchTime < msg2.DispatchTime;
		}

		public static bool operator >(Telegram msg1, Telegram msg2)
		{
			if(msg1 == msg2)
				return false;
			return msg1.DispatchTime > msg2.DispatchTime; 
		}
	}
}
