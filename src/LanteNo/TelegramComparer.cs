using System.Collections.Generic;

namespace LanteNo
{
	/// <summary>
	/// Orders telegrams by dispatch time, earliest first.
	/// </summary>
	public class TelegramComparer<T> : IComparer<T> where T : Telegram
	{
		public int Compare(T x, T y)
		{
			return x.DispatchTime.CompareTo(y.DispatchTime);
		}
	}
}
