/*
 * Holds one race's descriptive data and its per-race arrays as plain properties. The runner count
 * and the race date are static, so each is a single value for the whole process. Partant on any
 * instance and the static Par both read and write the same count, and Simulator sizes its arrays
 * from Par. The array properties keep whatever arrays they are given, without copying them.
 */
using System;

namespace OUTSIDER.BusinessFacade.Course
{
    public class Race
    {

        /// <summary>
        /// m_nbrPartant is static, so Partant on any instance reads
        /// and writes a value shared by all instances.
        /// </summary>
        private string m_nomCourse;
        private static byte m_nbrPartant;
        private static DateTime m_dateCourse;
        private string m_genre;
        private decimal m_prix;
        private string m_lieu;
        private string m_arrivee;


        /// <summary>
        /// Static, so assigning it through any race changes the date every other caller sees.
        /// </summary>
        public static DateTime DateCourse
        {
            get
            {
                return m_dateCourse;
            }
            set
            {
                m_dateCourse = value;
            }
        }

        public string NomCourse
        {
            get
            {
                return m_nomCourse;
            }
            set
            {
                m_nomCourse = value;
            }
        }

        public byte Partant
        {
            get
            {
                return m_nbrPartant;
            }
            set
            {
                m_nbrPartant = value;
            }

        }

        /// <summary>
        /// Static access to the same count that Partant uses. Simulator reads it to size its
        /// per-runner cost arrays, so it must hold the runner count before those methods run.
        /// </summary>
        public static byte Par
        {
            get
            {
                return m_nbrPartant;
            }
            set
            {
                m_nbrPartant = value;
            }

        }

        public string Genre
        {
            get
            {
                return m_genre;
            }
            set
            {
                m_genre = value;
            }

        }

        public decimal Prix
        {
            get
            {
                return m_prix;
            }
            set
            {
                m_prix = value;
            }
        }

        public string Lieu
        {
            get
            {
                return m_lieu;
            }
            set
            {
                m_lieu = value;
            }
        }

        public string Arrivee
        {
            get
            {
                return m_arrivee;
            }
            set
            {
                m_arrivee = value;
            }
        }

        /// <summary>
        /// These auto-properties keep the caller's array reference, so later changes to that array
        /// show through here.
        /// </summary>
        public double[] Indices {get; set; }

        public decimal[] Tarifs {get; set; }

        public string[] Paniers {get;set;}

        public string[] Simulators { get; set; }

        public byte[] PointCites { get; set; }

        public string[] Groupes {get;set;}

        public string[] Pronos15 {get;set;}

      

    }
}
