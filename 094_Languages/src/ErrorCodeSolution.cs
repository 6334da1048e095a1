/*
 * Holds one error entry, made of an exit code, an error code and error, cause and solution texts,
 * and turns it into a five-field row for CSV output.
 */
using System.Collections.Generic;

namespace Languages
{
    public class ErrorCodeSolution
    {
        public ErrorCodeSolution(int exitCode, int errorCode, string errorMessage, string causeMessage, string solutionMessage)
        {
            ExitCode = exitCode;
            ErrorCode = errorCode;
            // Each message's platform line break, such as "\r\n" on Windows, becomes "\n". A null
            // text throws here, and values assigned later through the setters are not normalized.
            ErrorMessage = errorMessage.Replace(System.Environment.NewLine, "\n");
            CauseMessage = causeMessage.Replace(System.Environment.NewLine, "\n");
            SolutionMessage = solutionMessage.Replace(System.Environment.NewLine, "\n");
        }

        public int ExitCode { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string CauseMessage { get; set; }
        public string SolutionMessage { get; set; }

        public List<string> GetCsvRow()
        {
            // Columns are fixed in the order exit code, error code, error, cause, solution.
            return new List<string> { ExitCode.ToString(), ErrorCode.ToString(), ErrorMessage, CauseMessage, SolutionMessage };
        }
    }
}
