/*
 * Pairs a device driver assembly name with a skill reader type name, both set by the constructor;
 * the internal setters allow changes only within this assembly.
 */
namespace Seldavik.Api.Common.Entities
{
    internal class DriverInformation
    {
        public string DeviceDriverAssembly { get; internal set; }
        public string SkillReaderType { get; internal set; }

        public DriverInformation(string deviceDriverAssembly, string skillReaderType)
        {
            DeviceDriverAssembly = deviceDriverAssembly;
            SkillReaderType = skillReaderType;
        }
    }
}
