using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A party (customer, supplier, worker, ...). ChildCode is the code of the ledger
    /// ChildAccount made for it. AccountTypes, Country and City are not mapped: the client sends
    /// them with a new party and the controllers fill them by hand when reading one.
    /// </summary>
    public class AccountMaster
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int AccountMasterId { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Reference { get; set; }
        public string ChildCode { get; set; }
        public string Address { get; set; }
        public int CuranceyId { get; set; }
        public string State { get; set; }
        public bool IsActive { get; set; }
        public int ShopId { get; set; }
        public string MobileNo { get; set; }
        public string PhoneNo { get; set; }
        public string House { get; set; }
        public string Block { get; set; }
        public string Street { get; set; }
        public string Near { get; set; }
        public int AccountTypeId { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Balance { get; set; }
        public string Type { get; set; }
        public int CountryId { get; set; }
        public int CityId { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal? Making { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal? Cheejad { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// A positive value asks for a new party; zero or less updates the existing one.
        /// </summary>
        [NotMapped]
        public int update { get; set; }
        [NotMapped]
        public virtual AccountType AccountTypes { get; set; }
        [NotMapped]
        public virtual Country Country { get; set; }
        [NotMapped]
        public virtual City City { get; set; }
    }
}
