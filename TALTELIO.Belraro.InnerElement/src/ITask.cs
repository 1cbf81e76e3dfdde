/*
 * Contract for a schedulable job: a work method plus interval and row-count settings.
 */
namespace TALTELIO.Belraro.InnerElement
{
    public interface ITask
    {
        void Task();
        int SleepMillSeconds { get; set; }
        int RowCount { get; set; }
    }
}
