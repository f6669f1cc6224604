/*
 * Plain data holder for one record: scalar values plus five string arrays, one double array and
 * one byte array, with no logic or validation. Array properties stay null until assigned.
 */
using System;

namespace EVVOTIX.Model.Programme
{
    public class CourseRec
    {
		public int ID { get; set; }

		public DateTime DateCourse { get; set; }

		public string NomCourse { get; set; }

		/// <summary>
		/// Stored as a byte, so values are limited to 0–255.
		/// </summary>
		public Byte Partant { get; set; }

		public string Arrivee { get; set; }

		public string Lieu { get; set; }

		public decimal Prix { get; set; }

		public string Genre { get; set; }


		public double[] Indices { get; set; }

		public Byte[] PointCites { get; set; }

		public string[] Paniers { get; set; }

		public string[] Simulators { get; set; }

		public string[] Groupes { get; set; }

		public string[] Pronos15 { get; set; }

	}
}
