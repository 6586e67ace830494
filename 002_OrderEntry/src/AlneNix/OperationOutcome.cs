/*
 * Pairs an LResult with a message, both overwritten together by Result.
 */
namespace AlneNix
{
    public class OperationOutcome
    {
        public LResult result;
        public string Msg;

        /// <summary>
        ///  Returns  this;
        /// </summary>
        public OperationOutcome Result(LResult rslt, string msg)
        {
            this.result = rslt; this.Msg = msg;
            // Returning the same instance allows chained or inline use.
            return this;
        }
    }
}
