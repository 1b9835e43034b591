/*
 * Lists reset lines as single bits. 0x20 is unassigned, between SRAM and PCI_FIFO.
 */
namespace Agilent.BasebandStudio.N5103.Hardware
{
    internal enum ResetSignals : ushort
    {
        Source = 1,
        Metrics = 2,
        TriggerA = 4,
        TriggerB = 8,
        SRAM = 0x10,
        PCI_FIFO = 0x40,
        DRAM = 0x80
    }
}
