/*
 * Carries a user name with limits on reservation length and on concurrent reservations, both held
 * as strings, and compares requests by value: equal when all three strings match exactly, hashed
 * from the same three.
 */
using System;

namespace ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Users
{
    [System.Serializable]
    public class UserUpdateRequest : IEquatable<UserUpdateRequest>
    {
        public string Username { get; set; }
        public string MaxReservationDuration { get; set; }
        public string MaxConcurrentReservations { get; set; }

        public bool Equals(UserUpdateRequest other)
        {
            if (other == null)
            {
                return false;
            }

            // The limits are compared as text, so "5" and "05" make different requests.
            return other.Username == this.Username
                && other.MaxReservationDuration == this.MaxReservationDuration
                && other.MaxConcurrentReservations == this.MaxConcurrentReservations;
        }

        public override int GetHashCode()
        {
            return Infrastructure.Common.Helpers.HashCodeHelper.CreateHash(Username, MaxReservationDuration, MaxConcurrentReservations);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as UserUpdateRequest);
        }
    }
}
