namespace Dalsaza.SpecialData.Sound
{
    public enum Sfx { FalseSelect, StartLevel, Win }

    public enum Audio { Menu, Level }
}

namespace Dalsaza.SpecialData.Language
{
    /// <summary>
    /// A word: category * 1000 + item.
    /// </summary>
    public enum Default { Title = 0, Play = 1, Shop = 1000 }
}

namespace Dalsaza.SpecialData
{
    /// <summary>
    /// Index of the language's material.
    /// </summary>
    public enum MaterialLanguage { Normal, Outline }

    public enum Tutorial { Idle, Wait, Push_Color, Second_Level }

    public enum TutorialState { Tutorial, Special01 }
}
