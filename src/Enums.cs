/*
 * Declares the shared enums for quiz mode, direction, media kinds, receiver kind, screen kind and
 * media promotion kind.
 */
using System;

namespace TortaDor
{
    public enum QuizType
    {
        Single,
        Rush
    }

    public enum Direction
    {
        Up,
        Down
    }

    public enum MediaType
    {
        Rank,
        Title,
        Content,
        Text,
        BestPlayersList
    }

    /// <summary>
    /// In HIDRF21xController.connect, Controllers opens with the caller's device version, while
    /// Buzzers always opens as RF215.
    /// </summary>
    public enum ReceiverType
    {
        Controllers,
        Buzzers
    }

    public enum ScreenType
    {
        Question,
        Media
    }
    public enum MediaPromoType
    {
        None,
        Text,
        RandomController,
        RandomNumber
    }
}
