namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Memory levels the machine reports through FSConfigAdapter.IntKey.COBA_CBX_MACHINE_MEM_THRESHOLD_LOW.
    /// </summary>
    internal enum MachineStatusLevel
    {
        NORMAL = 0,
        LOW,
        VERYLOW,
        DIE,
    }
}
