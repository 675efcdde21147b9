/*
 * Declares plain data-transfer shapes for stock and item payloads. None of them has behaviour.
 * StockDto carries a tag's item type, karat, weight, making, stone and item prices, together with
 * lists of Images and SubItem entities. ItemDto nests a list of SubItemDto id-and-name pairs.
 */
using AutoMapper;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Net.Http;
using System.Net.Mail;
using System.Web.Http;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public class StockDto
    {
        public int StockId { get;set; }
        public string TagNo { get; set; }            
        public string ItemType { get; set; }           
        public string Karat { get; set; }            
        public decimal TotalWeight { get; set; }     
        public decimal TotalMaking { get; set; }     
        public decimal StonePrice { get; set; }      
        /// <summary>
        /// These lists hold entity types rather than DTOs, so serializing a StockDto emits whatever
        /// properties those entities expose.
        /// </summary>
        public virtual List<Images> Images { get; set; }        
        public virtual List<SubItem> SubItem { get; set; }
        public decimal ItemPrice { get; set; }
    }

    public class SubItemDto
    {
        public int SubItemId { get; set; }
        public string SubItemName { get; set; }
    }

    public class ItemDto
    {
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public List<SubItemDto> SubItems { get; set; }
    }
}
