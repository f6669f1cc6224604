using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Media;
using System.Windows.Interop;

namespace EVVOTIX.UI
{
    /// <summary>
    /// Interaction logic for winJeu.xaml
    /// </summary>
    public partial class winJeu : Window
    {
        //affichage dans l'interface du titre de la course et du mini jeu en cours
        DateTime l_dateCourse;
        string l_lieu;
        string l_nomCourse;

        //affichage des résultats et du type de mini jeu en cours
        //Commun
        byte m_maxVu;
        /// <summary>
        /// As a byte, the runner count cannot exceed 255.
        /// </summary>
        byte m_partant;

        //affichage du flag de tilt
        bool m_isTilt;

        //gestion pastilles en bas de l'appli
        int restant;
        //initialisation de la valeur minimale du slider d'outsiders
        int minSliderVal;

        //Mes propositions
        List<byte> listout = new List<byte>(), listpro1 = new List<byte>(), listpro2 = new List<byte>(), listpro3 = new List<byte>(), listpro4 = new List<byte>(), listpro5 = new List<byte>(), listpro6 = new List<byte>(), listpro7 = new List<byte>(), listpro8 = new List<byte>(), listpro9 = new List<byte>(), listpro10 = new List<byte>();
        byte[] lesciter;
        string Str0, Str1, Str2, Str3, Str4, Str5, Str6, Str7, Str8, Str9, Str10, Str11, Str12, Str13, Str14, Str15;

        //Pronostics personnels
        //1-3: nombre de pronos perso activés, 4-255: choix des pronos perso
        byte m_nbrProno;
        /// <summary>
        /// One slot per personal forecast line (10), plus one spare slot.
        /// </summary>
        byte[] m_paramProno = new byte[10 + 1];   //+1 car on n'utilise que les valeurs 1-10
        List<byte> listpress;

        //Fav'Toc
        List<byte> listfav = new List<byte>(), listtoc = new List<byte>(), listtuyo = new List<byte>();

        ////les combos
        private int[] m_groups;
        private int[] m_simuls;
        private Boolean isSeri0, isSeri2, isSeri3, isSeri4, isSeri5;
        //sélection de groupe, de simul dans les options
        private bool[] m_choixGroupe = new bool[7];
        private bool[] m_choixSimul = new bool[5];

        //Concernant le mode bordero
        //dimension du tableau de cote
        private const byte maxCol = 12;
        /// <summary>
        /// Both grids below are maxLig rows by maxCol columns, indexed [row 0-9, column 0-11].
        /// Changing either constant resizes both odds grids at once.
        /// </summary>
        private const byte maxLig = 10;
        //pour la partie "bordero"
        private byte[,] tabloXProno = new byte[maxLig, maxCol];
        //tableau des cotes dans le choix des favoris
        private byte[,] tabloXFavToc = new byte[maxLig, maxCol];
    }
}
