/*
 * Quantities a volume report can ask for, covering areas, their moments and incremental or
 * cumulative volumes. Each member has an explicit int value, so reordering the members does not
 * change their numbers.
 */
namespace Rendarex.TelriTec.Reports.Core.Model
{
    public enum VolumeReportType : int
    {
        CUT_AREA = 0,
        FACTORED_CUT_AREA = 1,
        FACTORED_FILL_AREA = 2,
        FACTORED_USABLE_AREA = 3,
        FILL_AREA = 4,
        MOMENT_OF_CUT_AREA = 5,
        MOMENT_OF_FACTORED_CUT_AREA = 6,
        MOMENT_OF_FACTORED_FILL_AREA = 7,
        MOMENT_OF_FACTORED_USABLE_AREA = 8,
        MOMENT_OF_FILL_AREA = 9,
        CUMULATIVE_CUT_VOLUME = 10,
        CUMULATIVE_FILL_VOLUME = 11,
        CUMULATIVE_USABLE_VOLUME = 12,
        INCREMENTAL_CUT_VOLUME = 13,
        INCREMENTAL_FILL_VOLUME = 14,
        INCREMENTAL_USABLE_VOLUME = 15
    }
}
