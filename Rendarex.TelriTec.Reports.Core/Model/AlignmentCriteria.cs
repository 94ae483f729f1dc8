namespace Rendarex.TelriTec.Reports.Core.Model
{
    /// <summary>
    /// Values are explicit and run from 0 to 42 without gaps. A new member needs an unused value,
    /// since a duplicate compiles but makes two names equal.
    /// </summary>
    public enum AlignmentCriteria
    {
        TypeIndex = 0,
        LengthIndex = 1,
        CourseIndex = 2,
        ChordIndex = 3,
        RadiusIndex = 4,
        DeltaIndex = 5,
        ThetaIndex = 6,
        DOCIndex = 7,
        ArcTypeIndex = 8,

        TangentIndex = 9, /*Tangent Non Compoud Spirals*/
        MidOrdIndex = 10,
        ExternalIndex = 11,
        LTanIndex = 12,   /*Longo Tan compound Spiral*/
        STanIndex = 13,   /*Short Tan compound Spiral*/
        PValueIndex = 14,  /*Spiral*/           
        KValueIndex = 15,  /*Spiral*/
        AValueIndex = 16, /*Spiral*/
        XValueIndex = 17,  /*Spiral*/
        YValueIndex = 18,  /*Spirals*/
        SpiralTypeIndex = 19,
        DesignSpeedIndex = 20,  /*Spiral*/
        MinRadiusIndex = 21,  /*Spiral*/
        PrevElementIndex = 22,  /*Spiral*/
        PrevStationIndex = 23,  /*Spiral*/
        PrevNorthingIndex = 24, /*Spiral*/
        PrevEastingIndex = 25,  /*Spiral*/
        CurrElementIndex = 26,  /*Spiral*/
        CurrStationIndex = 27,  /*Spiral*/
        CurrNorthingIndex = 28, /*Spiral*/
        CurrEastingIndex = 29,  /*Spiral*/
        NextElementIndex = 30,  /*Spiral*/
        NextStationIndex = 31,  /*Spiral*/
        NextNorthingIndex = 32, /*Spiral*/
        NextEastingIndex = 33,  /*Spiral*/
        MinTransLenIndex = 34,  /*Spiral*/
        DesignCheckNamesIndex = 35,  /*Spiral*/
        DesignCheckResultsIndex = 36,  /*Spiral*/
        MinTransLenResultIndex = 37,  /*Spiral*/
        MinRadiusResultIndex = 38,  /*Spiral*/
        EntityPrefixIndex = 39,

        /// <summary>
        /// Values 40 to 42 come after EntityPrefixIndex, so a new member needs a value of 43 or
        /// more.
        /// </summary>
        PrevDoubleStationIndex = 40,  /*Used for PI for compound spiral arc*/
        GroupIndex = 41,
        CompoundSpiralIndex = 42  /*Each part of the compound SpiralNO Tangent / MidOrd / External*/
    }
}
