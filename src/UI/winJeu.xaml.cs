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
        List<byte> listout, listpro1, listpro2, listpro3, listpro4, listpro5, listpro6, listpro7, listpro8, listpro9, listpro10;
        byte[] lesciter;
        string Str0, Str1, Str2, Str3, Str4, Str5, Str6, Str7, Str8, Str9, Str10, Str11, Str12, Str13, Str14, Str15;

        //Pronostics personnels
        //1-3: nombre de pronos perso activés, 4-255: choix des pronos perso
        byte m_nbrProno;
        /// <summary>
        /// Slot 0 is kept spare so a 1-based prono number can index this array directly. Its length
        /// follows pro_persoParam, so resizing that table resizes this one too.
        /// </summary>
        byte[] m_paramProno = new byte[pro_persoParam.Length + 1];   //+1 car on n'utilise que les valeurs 1-10
        List<byte> listpress;

        //Fav'Toc
        List<byte> listfav, listtoc, listtuyo;

        ////les combos
        private int[] m_groups;
        private int[] m_simuls;
        private Boolean isSeri0, isSeri2, isSeri3, isSeri4, isSeri5;
        //sélection de groupe, de simul dans les options
        private bool[] m_choixGroupe;
        private bool[] m_choixSimul;

        //Concernant le mode bordero
        //dimension du tableau de cote
        private const byte maxCol = 12;
        /// <summary>
        /// Both grids below are maxCol by maxLig, so indices run 0-11 by column and 0-9 by row.
        /// Changing either constant resizes both odds grids at once.
        /// </summary>
        private const byte maxLig = 10;
        //pour la partie "bordero"
        private byte[,] tabloXProno = new byte[maxCol, maxLig];
        //tableau des cotes dans le choix des favoris
        private byte[,] tabloXFavToc = new byte[maxCol, maxLig];
    }
}
