using System;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Utils.Common
{
    public static class AppLogger
    {
        private static readonly ILoggerFactory Factory = LoggerFactory.Create(builder => builder.AddConsole());

        public static ILogger CreateLogger(Type type)
        {
            return Factory.CreateLogger(type);
        }
    }
}
