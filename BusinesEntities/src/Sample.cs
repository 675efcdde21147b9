/*
 * Header of a sample, keyed by a long Id and numbered by SampleNo. It carries account and salesman
 * child codes, a SampleDate, a CompletedDate that stays null until set, a status and description,
 * and branch and user ids. The detail list and the account objects are NotMapped, so none of them
 * is stored with the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
   public class Sample
    {
       [Key]
       public long Id { get; set; }
       public int SampleNo { get; set; }
       public string AccountNo { get; set; }
       public string  SaleMenChildCode { get; set; }      
       public DateTime SampleDate { get; set; }
       public DateTime? CompletedDate { get; set; }
       public string Status { get; set; }
       public string Description { get; set; }
       public int BranchId { get; set; }
       public string UserId { get; set; }

       [NotMapped]
       public virtual List<SampleDetail> SampleDetails { get; set; }
       [NotMapped]
       public virtual ChildAccount ChildAccounts { get; set; }
       [NotMapped]
       public virtual ChildAccount SalesMenAccount { get; set; }
       [NotMapped]
       public virtual AccountMaster AccountMasters { get; set; }
    }
}
