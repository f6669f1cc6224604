namespace Pelvonia.BLL.Course
{
    /// <summary>
    /// One race of a criterion listing (DataCourse.Data_GetCourseOfCrit), every field already
    /// formatted for display.
    /// </summary>
    public class StatRace
    {
        public string DateCourse { get; set; }
        public string NomCourse { get; set; }
        public string Partant { get; set; }
        public string Genre { get; set; }
        public string Prix { get; set; }
        public string Lieu { get; set; }
    }
}
