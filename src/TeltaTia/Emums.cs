/*
 * Declares three public enums: named date ranges, the two button modes of a date-time picker, and
 * colour schemes.
 */
using System;

namespace TeltaTia
{
    [System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
    public enum PredefinedPeriodsEnum
    {
        /// <summary>
        /// None is the first member, so it takes value 0 and is the enum's default value.
        /// </summary>
        None,
        LastHour,
        Today,
        Yesterday,
        SinceYesterday,
        ThisWeek,
        LastWeek,
        SinceLastWeek,
        ThisMonth,
        LastMonth,
        SinceLastMonth,
        ThisYear,
        LastYear
    };

    [System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
    public enum DateTimePickerButtonsEnum
    {
        ShowUpDown = 0,
        ShowCalendar = 1
    };

    [System.Reflection.ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
    public enum ColorSchemes
    {
        Linear = 0,
        /// <summary>
        /// Random takes 1 and Standard takes 2, counting up from Linear = 0.
        /// </summary>
        Random,
        Standard
    }
}
