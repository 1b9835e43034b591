namespace Agilent.BasebandStudio.N5103.Hardware
{
    internal enum ResetSignals : ushort
    {
        Source = (ushort) 1,
        Metrics = (ushort) 2,
        TriggerA = (ushort) 4,
        TriggerB = (ushort) 8,
        SRAM = (ushort) 0x10,
        PCI_FIFO = (ushort) 0x40,
        DRAM = (ushort) 0x80
    }
}
