/*
 * Two empty interfaces for reporting helpers, each with its own empty implementing class.
 */
namespace Core.Helpers.Reporting
{
    public interface IReportCustomFormFieldHelper { }
    public class ReportCustomFormFieldHelper : IReportCustomFormFieldHelper { }
    public interface IAutoReportItemReturnHelper { }
    public class AutoReportItemReturnHelper : IAutoReportItemReturnHelper { }
}
