/*
 * Sets the environment to Production for the whole program when the type is first loaded.
 */
using AxInterface.Core;

namespace AxInterface.Domain
{
    public sealed class GlobalSettings
    {
        public static readonly EEnvironment Environment = EEnvironment.Production;
    }
}
