/*
 * Numeric error codes that TestShellAPIException stores in ErrorCode; None is zero and every other
 * code falls between 100 and 154.
 */
namespace ValraLor.Contracts.ResourceManagement
{
    /// <summary>
    /// The underlying type is int, the default, so any int can be cast to this enum even when it
    /// matches no member.
    /// </summary>
    public enum TestShellAPIErrorCode
    {
        /// <summary>
        /// Zero, so an uninitialized TestShellAPIErrorCode field or variable reads as None.
        /// </summary>
        None = 0,
        /// <summary>
        /// The code used by the exception's parameterless and message-only constructors.
        /// </summary>
        General = 100,
        InvalidArgument = 101,
        EntityNotFound = 102,
        LicenseError = 103,
        DriverError = 104,
        IllegalAttributeValue = 105,
        AttributeUpdateNotAllowed = 106,
        ResourceOutOfSynch = 107,
        ResourceUsedInConflictingReservation = 108,
        MappingError = 109,
        OperationRequiresNoReservation = 110,
        ResourceAncestorLocked = 111,
        ReservationRequired = 112,
        UnableToMatchResources = 113,
        EntityWithTheSameNameAlreadyExists = 114,
        ResourceNotConnectable = 115,
        ResourceUsedInReservation = 116,
        NoAvailableRoute = 117,
        UserValidation = 118,
        ResourceExcluded = 119,
        ResourceNotLocked = 120,
        ResourceUsedInTopology = 121,
        CommunicationError = 122,
        ConnectionNotFound = 123,
        InsufficientPermissions = 124,
        ReservationConflict = 125,
        ResourceNotAssociatedWithDriver = 126,
        DomainNotFound = 127,
        ResourceNotInDomain = 128,
        DriverNotFound = 129,
        /// <summary>
        /// No member has the value 130, so casting 130 to this enum gives a value with no name.
        /// </summary>
        AttributeNotFound = 131,
        GroupDoesNotExist = 132,
        UserDoesNotExist = 133,
        GroupNameTooLong = 134,
        GroupNameExists = 135,
        UserNameExists = 136,
        UserNameTooLong = 137,
        EmailNotValid = 138,
        ReservationPending = 139,
        ReservationComplete = 140,
        ReservationNotInDomain = 141,
        ActiveReservationHasTeardown = 142,
        ReservationInTeardown = 143,
        ReservationNotInTeardown = 144,
        InvalidEndTime = 145,
        ReservationIsRunning = 146,
        ValueUpdateNotAllowed = 147,
        ValueNotFound = 148,
        ConnectionAlreadyExists = 149,
        DuplicateValue = 150,
        DriverFunctionError = 151,
        UnknownPoolSelectionCriteria = 152,
        RemoveDeployedResourceError = 153,
        /// <summary>
        /// Highest value; every value is explicit, so reordering the members changes no number.
        /// </summary>
        RouteIsCurrentlyConnected = 154
    }
}
