/*
 * Flags enum where None is 1, not 0, so it combines like the others: None with Self and Online
 * gives 7.
 */
using System;


[Flags]
public enum PlayerVisualState
{
    None = 1,
    Self = 2,
    Online = 4,
    Offline = 8,
    Vip = 16
}
