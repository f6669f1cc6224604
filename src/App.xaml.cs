using System.Windows;

namespace EVVOTIX
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
     
    public partial class App : Application
    {
    }
}
