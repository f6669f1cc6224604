/*
 * Plain data holder. GetInfoAbon fills only Email, KeyA and Vip and leaves the rest at their
 * defaults.
 */
using System;
using System.Data.Common;

namespace EVVOTIX.Model.Subscriber
{
	public class Abonn
	{
		public string Email { get; set; }
		public string KeyA { get; set; }
		public string Vip { get; set; }
		public string Nom { get; set; }
		public string Chrono { get; set; }
		public DateTime DateFin { get; set; }
	}
}
