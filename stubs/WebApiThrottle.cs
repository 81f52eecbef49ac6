// Stand-in for WebApiThrottle, which NuGet does not serve here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Caching;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace WebApiThrottle
{
    public class RateLimits
    {
        public long PerSecond, PerMinute, PerHour;
    }

    public class ThrottlePolicy : RateLimits
    {
        public bool IpThrottling, ClientThrottling, EndpointThrottling;
        public Dictionary<string, RateLimits> EndpointRules;

        /// <summary>
        /// Takes only three periods, whereas the library's constructor also takes per-day and
        /// per-week limits.
        /// </summary>
        public ThrottlePolicy(long perSecond, long perMinute, long perHour)
        {
            PerSecond = perSecond;
            PerMinute = perMinute;
            PerHour = perHour;
        }
    }

    public class ThrottlingHandler : DelegatingHandler
    {
        // A count per key and period, dropped when the period ends.
        private readonly MemoryCache counts = new MemoryCache("throttle");
        public ThrottlePolicy Policy;

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string endpoint = request.RequestUri.AbsolutePath.ToLower();
            RateLimits rule = Policy.EndpointRules.FirstOrDefault(pair => endpoint.Contains(pair.Key)).Value ?? Policy;
            string key = (Policy.IpThrottling ? HttpContext.Current?.Request.UserHostAddress : "") + "|"
                + (Policy.ClientThrottling ? request.Headers.TryGetValues("Client-Key", out var client) ? client.First() : "anonymous" : "") + "|"
                + (Policy.EndpointThrottling ? endpoint : "");
            foreach (var period in new Dictionary<int, long> { { 1, rule.PerSecond }, { 60, rule.PerMinute }, { 3600, rule.PerHour } })
            {
                var count = new long[1];
                count = (long[])counts.AddOrGetExisting(key + period.Key, count, DateTimeOffset.Now.AddSeconds(period.Key)) ?? count;
                // The 429 here carries no Retry-After header, which the library adds, and its
                // message text differs.
                if (Interlocked.Increment(ref count[0]) > period.Value)
                    return Task.FromResult(request.CreateResponse((HttpStatusCode)429, "More than " + period.Value + " calls in " + period.Key + " s"));
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}
