/*
 * Plain data holder for one RFID reading: a row Id, its scan's Id, the tag value and when it was
 * read.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using System.Data.Entity.Validation;
using BusinesEntities;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Data.Entity;
using WebAPI.Models;
using Microsoft.AspNet.Identity;

namespace WebAPI.Controllers
{
    public class RFIDs
    {
        public int Id { get; set; }

        public int ScanId { get; set; }

        public string RFID { get; set; }

        public DateTime ReadingDate { get; set; }

        /// <summary>
        /// Date and time are stored as two separate DateTime values.
        /// </summary>
        public DateTime ReadingTime { get; set; }
    }
}
