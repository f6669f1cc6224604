using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Animation;

using OUTSIDER.BusinessFacade.Combinaison;
using EVVOTIX.Model.Programme;

namespace EVVOTIX.Statistics
{
	/// <summary>
	/// Logique d'interaction pour CourbePanierYear.xaml
	/// </summary>
	public partial class CourbePanierYear : Window
	{
		private string m_year;
		private Jeu m_jeu;
	
		public CourbePanierYear(Jeu p_jeu, string p_year)
		{
			this.InitializeComponent();
			// Both fields are set before AddLines runs, so the chart uses the requested game and
			// year.
			this.m_jeu = p_jeu;
			this.m_year=p_year;
			AddLines(); 
		}

		/// <summary>
		/// One point per race of the year: the basket of its arrival, P12 at 120 up to P30 at 300.
		/// </summary>
		private void AddLines()
		{
			((LineSeries)paniersChart.Series[0]).ItemsSource = StatsProvider.GetStatPanierCourbeYear(m_jeu, m_year);
		}
	}
}
