/*
 * String constants naming the CPU instruction set telemetry event and its three parameter keys,
 * for missing, level and name.
 */
namespace QuareFen.Services.MicroServices
{
    public static class CpuInstructionSetEvents
    {
        public const string CpuInstructionSet = "cpu_instruction_set";
    }

    public static class CpuInstructionSetParams
    {
        public const string Missing = "cpu_missing";
        public const string Level = "cpu_level";
        public const string Name = "cpu_name";
    }
}
