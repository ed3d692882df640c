/*
 * Declares an ordered answer step from None to Sixth and a live presentation mode.
 */
namespace TortaDor
{
    public enum ShowAnswerState
    {
        None,
        First,
        Second,
        Third,
        Fourth,
        Fifth,
        Sixth
    }
    public enum PresentationLiveType
    {
        RightAndWrong,
        WhoAnswered
    }
}
