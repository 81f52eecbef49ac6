/*
 * Holds one static circuit breaker shared by every caller. A single exception opens it for five
 * seconds, and during that time calls fail without running; its opening and resetting are logged.
 */
using System;
using Polly;
using Polly.CircuitBreaker;

namespace LoginContext.Helper
{

    public class AllPolicy
    {
        private static Action<Exception, TimeSpan, Context> onBreak = (exception, timespan, context) =>
        {
            Logger.Warning((exception.InnerException ?? exception).Message + ":" + timespan.ToString(), "onBreak");
        };
        private static Action<Context> onReset = (context) =>
        {
            Logger.Warning("Retry now", "onReset");
        };

        public static CircuitBreakerPolicy breaker =
            Policy
                .Handle<Exception>()
                .CircuitBreaker(1, TimeSpan.FromSeconds(5), onBreak, onReset);

    }
}
