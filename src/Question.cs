/*
 * Declares enums for result views, the ordered stages of a question and the kinds of question.
 */
namespace TortaDor
{
    public enum ResultType
    {
        BestGroups,
        BestPlayers,
        Statistics,
    }

    public enum QuestionState
    {
        None,
        ShowOptionalAnswers,
        WaitingForAnswers,
        TimeEnd,
        ShowFinal
    }
    public enum QuestionType
    {
        Question ,
        Poll,
        Association
    }
}
