namespace ZenriVio
{
    /// <summary>
    /// The window of an instruction's media (InstructionFunctions.CloseInstructionMore takes one).
    /// Nothing in the suite opens one yet, so it has no content of its own.
    /// </summary>
    public class InstructionsMedia : WindowBase
    {
    }
}
