/*
 * Serves authorized HTTP endpoints for the stone lookup tables: types, names, colors, cuts and
 * clarities. Each table gets a GET list route, a POST route that saves or updates, and a DELETE
 * route keyed by id, all sharing one ApplicationDbContext created per controller instance. POST
 * decides insert versus edit from the posted `update` value and rejects names that already exist,
 * reporting the outcome as a status string inside a 200 response rather than through the HTTP
 * status. The name, color, cut and clarity lists also mark each row with `isItemUsed`, found by
 * probing StoneDetails first and then SalesStoneDetails.
 */
using BusinesEntities;
using WebAPI.Helpers;
using WebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Description;

namespace WebAPI.Controllers
{
    public class StonesController : ApiController
    {

        DAL.AccountDAL ac = new DAL.AccountDAL();
        /// <summary>
        /// Every action below reads and writes through this one context, so entities it has already
        /// tracked stay attached while the controller instance lives.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();

        //to get all types of stones
        [Authorize]
        [HttpGet]
        [Route("api/stones/type")]
        public HttpResponseMessage StoneTypes()
        {
            // Inactive types are filtered out here. The list is ordered by key rather than by
            // name, unlike the other lists in this controller.
            var StoneType = db.StonesTypes.Where(c => c.IsActive == true).OrderBy(b => b.StoneTypeId).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, StoneType);
        }

        //to save or update Stone type
        [Authorize]
        [HttpPost]
        [Route("api/stones/type")]
        public IHttpActionResult PostStoneType(StonesType stonesType)
        {
            if (stonesType != null)
            {
                // The name is checked against every row, inactive ones included, so a deactivated
                // type's name still counts as taken.
                bool isexist = db.StonesTypes.Any(s => s.StoneTypeName == stonesType.StoneTypeName);
                // Any value above -1 means insert, so 0 inserts. Only -1 or lower takes the edit
                // branch below.
                if (stonesType.update > -1) //when new record inserted
                {
                    if (!isexist)
                    {
                        // New types always start active, whatever the client sent.
                        stonesType.IsActive = true;
                        db.StonesTypes.Add(stonesType);
                        db.SaveChanges();
                        return Ok("SuccessfullSave");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }

                }
                else  //when need to modify existing record
                {
                    // An edit passes when this same id already holds the name, meaning the name is
                    // unchanged, or when no row has the name at all. For example, keeping id 3 as
                    // "Ruby" passes the first test. Renaming id 3 to a name held by id 5 fails
                    // both tests and is reported as a duplicate.
                    if (db.StonesTypes.Any(s => s.StoneTypeName == stonesType.StoneTypeName && s.StoneTypeId == stonesType.StoneTypeId) || (!isexist)) // to make sure that user not update a record without making any change to the name.
                    {
                        stonesType.IsActive = true;
                        // Marking the detached object Modified attaches it and writes all of its
                        // scalar properties from the request. IsActive is set just before this, so
                        // an edit also reactivates the row.
                        db.Entry(stonesType).State = EntityState.Modified;
                        db.SaveChanges();
                        return Ok("SuccessfullUpdate");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }


                }
            }
            else
            {
                // A null body still answers 200, with "Invalid" as the payload.
                return Ok("Invalid");
            }
        }


        //To Delete a stone type
        [Authorize]
        [HttpDelete]
        [Route("api/stones/type")]
        public IHttpActionResult StoneTypeDelete(int id)
        {
            // Find returns null for an unknown id, and Remove then throws. That case, like a
            // failed save such as one blocked by rows still referencing the type, ends in the
            // catch.
            StonesType stonesType = db.StonesTypes.Find(id);
            try
            {
                db.StonesTypes.Remove(stonesType);
                db.SaveChanges();
            }
            catch (Exception)
            {
                return Ok("Invalid");
            }
            return Ok("Successfull");

        }

        //To get Stone names by stone type
        [Authorize]
        [HttpGet]
        [Route("api/stones/getNameByType")]
        public HttpResponseMessage StoneNSames(int? id)
        {


            // Only names under the given type are returned, sorted alphabetically.
            var stone = db.StonesNames.Where(c => c.StoneTypeId == id).OrderBy(b => b.StoneName).ToList();
            foreach (var item in stone)
            {
                // Each name's type is loaded with its own query, one round trip per row.
                // SingleOrDefault leaves the property null when no type matches.
                item.StonesType = db.StonesTypes.Where(a => a.StoneTypeId == item.StoneTypeId).SingleOrDefault();
                
            }
            return Request.CreateResponse(HttpStatusCode.OK, stone);

        }

        //To get all Names of stones
        [Authorize]
        [HttpGet]
        [Route("api/stones/name")]
        public HttpResponseMessage StoneNameList()
        {
            // Names whose StoneTypeId is 0 are left out of the full list.
            var stoneName = db.StonesNames.Where(a => a.StoneTypeId != 0).OrderBy(b => b.StoneName).ToList();
            // to show the stone type and whether the stone used in any sales or not.
            foreach (var item in stoneName)
            {
                item.StonesType = db.StonesTypes.Where(a => a.StoneTypeId == item.StoneTypeId).SingleOrDefault();
                // Projecting to int? makes FirstOrDefault return null when no detail row exists.
                // The extra check against 0 treats a zero id the same as no row.
                int? record = db.StoneDetails.Where(a => a.StoneId == item.StoneId).Select(a => a.StoneId).FirstOrDefault();
               
                if (record != null && record != 0)
                {
                    item.isItemUsed = true;
                }
                else
                {

                    // The sales table is only consulted when the first table has no reference. A
                    // stone counts as used if either table refers to it.
                    int? record2 = db.SalesStoneDetails.Where(a => a.StoneId == item.StoneId).Select(a => a.StoneId).FirstOrDefault();
                  
                    if (record2 != null && record2 != 0)
                    {
                        item.isItemUsed = true;
                    }
                    else
                    {
                        item.isItemUsed = false;
                    }
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, stoneName);

        }

        //To save or modify a stone name
        [Authorize]
        [HttpPost]
        [Route("api/stones/name")]
        public HttpResponseMessage PostStoneName(StonesName stonesName)
        {

            try
            {
                // The duplicate test is scoped to the stone type, so one name may exist under
                // several types. Dereferencing StonesType throws when the client omits it, and the
                // catch below then answers 500.
                bool isexist = db.StonesNames.Any(s => s.StoneName == stonesName.StoneName && s.StoneTypeId == stonesName.StonesType.StoneTypeId);
                if (stonesName.update > -1) //when new record is inserted
                {
                    if (!isexist)
                    {
                        // A fresh entity is built instead of adding the posted one, so only type
                        // id, name and rate are stored on insert. The type comes from the nested
                        // StonesType object.
                        StonesName s = new StonesName();
                        s.StoneTypeId = stonesName.StonesType.StoneTypeId;
                        s.StoneName = stonesName.StoneName;
                        s.Rate = stonesName.Rate;
                        db.StonesNames.Add(s);
                        db.SaveChanges();
                        return Request.CreateResponse(HttpStatusCode.OK, "SuccessfullSave");
                    }
                    else
                    {
                        return Request.CreateResponse(HttpStatusCode.OK, "duplicate");
                    }
                }
                else //when existing record need to modify
                {
                    // As with types, an unchanged name on the same StoneId passes. Otherwise the
                    // edit needs the name to be free within the target type, since `isexist` was
                    // computed per type.
                    if (db.StonesNames.Any(s => s.StoneName == stonesName.StoneName && s.StoneId == stonesName.StoneId) || (!isexist))
                    {
                        // The foreign key is copied from the nested object before the whole entity
                        // is marked Modified and saved.
                        stonesName.StoneTypeId = stonesName.StonesType.StoneTypeId;
                        db.Entry(stonesName).State = EntityState.Modified;
                        db.SaveChanges();
                        return Request.CreateResponse(HttpStatusCode.OK, "SuccessfullUpdate");
                    }
                    else
                    {
                        return Request.CreateResponse(HttpStatusCode.OK, "duplicate");
                    }
                }



            }
            catch (Exception)
            {

                // Any failure in lookup, insert or update, including a missing StonesType, ends
                // here as a 500 with an ErrorResponse body. The other POST routes have no such
                // handler.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new ErrorResponse<string>("internal server error"));
            }



        }

        //to delete a stone name
        [Authorize]
        [HttpDelete]
        [Route("api/stones/name")]
        public IHttpActionResult StoneNameDelete(int id)
        {
            // The same pattern as the type delete: an unknown id or a failed save returns
            // "Invalid" instead of throwing.
            StonesName stonesName = db.StonesNames.Find(id);
            try
            {
                db.StonesNames.Remove(stonesName);
                db.SaveChanges();
            }
            catch (Exception)
            {
                return Ok("Invalid");
            }
            return Ok("Successfull");

        }

        //To get all stone colors
        [Authorize]
        [HttpGet]
        [Route("api/stones/color")]
        public HttpResponseMessage StoneColorList()
        {
            // Colors carry no active flag filter and are sorted by name.
            var stoneColor = db.StoneColors.OrderBy(b => b.ColorName).ToList();
            foreach (var item in stoneColor)
            {
                // The same two-step usage probe as for names, matched on ColorId. A hit in
                // StoneDetails skips the sales query.
                int? record = db.StoneDetails.Where(a => a.ColorId == item.ColorId).Select(a => a.ColorId).FirstOrDefault();
                if (record != null && record != 0)
                {
                    item.isItemUsed = true;
                }
                else
                {

                    int? record2 = db.SalesStoneDetails.Where(a => a.ColorId == item.ColorId).Select(a => a.ColorId).FirstOrDefault();
                  
                    if (record2 != null && record2 != 0)
                    {
                        item.isItemUsed = true;
                    }
                    else
                    {
                        item.isItemUsed = false;
                    }
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, stoneColor);

        }

        // To save or modify a stone color
        [Authorize]
        [HttpPost]
        [Route("api/stones/color")]
        public IHttpActionResult PostStoneColour(StoneColor stoneColor)
        {
            if (stoneColor != null)
            {
                // Color names are unique across the whole table, with no scoping.
                bool isexist = db.StoneColors.Any(s => s.ColorName == stoneColor.ColorName);
                if (stoneColor.update > -1) //when new record is inserted
                {
                    if (!isexist)
                    {
                        // Unlike the name insert, the posted object is added as sent, so every
                        // field the client supplied is stored.
                        db.StoneColors.Add(stoneColor);
                        db.SaveChanges();
                        return Ok("SuccessfullSave");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }
                }
                else // when need to update an existing record
                {
                    // Saving a color under its own current name is allowed. Taking a name that
                    // another ColorId holds is reported as a duplicate.
                    if (db.StoneColors.Any(s => s.ColorName == stoneColor.ColorName && s.ColorId == stoneColor.ColorId) || (!isexist)) //if user updating the record with no changes to the name , that is not a duplicate.
                    {
                        // Every scalar property of the posted color overwrites the stored row.
                        db.Entry(stoneColor).State = EntityState.Modified;
                        db.SaveChanges();
                        return Ok("SuccessfullUpdate");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }
                }

            }
            else
            {
                return Ok("Invalid");
            }
        }           

        //To delete a stone color
        [Authorize]
        [HttpDelete]
        [Route("api/stones/color")]
        public IHttpActionResult StoneColorDelete(int id)
        {
            // A null from Find or a save error, for example from rows still referencing the color,
            // produces "Invalid".
            StoneColor stoneColor = db.StoneColors.Find(id);
            try
            {
                db.StoneColors.Remove(stoneColor);
                db.SaveChanges();
            }
            catch (Exception)
            {
                return Ok("Invalid");
            }
            return Ok("Successfull");

        }

        //To get all stone cuts
        [Authorize]
        [HttpGet]
        [Route("api/stones/cut")]
        public HttpResponseMessage StoneCutsList()
        {
            // This is the only list action wrapped in a try. Any query failure here returns 500
            // with an ErrorResponse body.
            try
            {
                var stoneCuts = db.StoneCuts.OrderBy(b => b.CutName).ToList();
                foreach (var item in stoneCuts)
                {
                    // A cut is marked used if StoneDetails references its CutId. Otherwise
                    // SalesStoneDetails is checked next.
                    int? record = db.StoneDetails.Where(a => a.CutId == item.CutId).Select(a => a.CutId).FirstOrDefault();
                    if (record != null && record != 0)
                    {
                        item.isItemUsed = true;
                    }
                    else
                    {

                        int? record2 = db.SalesStoneDetails.Where(a => a.CutId == item.CutId).Select(a => a.CutId).FirstOrDefault();
               
                        if (record2 != null && record2 != 0)
                        {
                            item.isItemUsed = true;
                        }
                        else
                        {
                            item.isItemUsed = false;
                        }
                    }
                }
                return Request.CreateResponse(HttpStatusCode.OK, stoneCuts);
            }
            catch (Exception)
            {

                return Request.CreateResponse(HttpStatusCode.InternalServerError, new ErrorResponse<string>("internal server error"));
            }


        }

        //to save or update stone cuts
        [Authorize]
        [HttpPost]
        [Route("api/stones/cut")]
        public IHttpActionResult PostStoneCuts(StoneCut stoneCut)
        {
            if (stoneCut != null)
            {
                // Cut names must be unique across all cuts.
                bool isexist = db.StoneCuts.Any(s => s.CutName == stoneCut.CutName);
                // Any value above -1, including 0, inserts. -1 or lower edits.
                if (stoneCut.update > -1) //when new record is inserted
                {
                    if (!isexist)
                    {
                        db.StoneCuts.Add(stoneCut);
                        db.SaveChanges();
                        return Ok("SuccessfullSave");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }
                }
                else // when need to edit an existing record
                {
                    // The edit is allowed when the name is unchanged for this CutId or is unused
                    // everywhere.
                    if (db.StoneCuts.Any(s => s.CutName == stoneCut.CutName && s.CutId == stoneCut.CutId) || (!isexist))
                    {
                        db.Entry(stoneCut).State = EntityState.Modified;
                        db.SaveChanges();
                        return Ok("SuccessfullUpdate");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }
                }
            }
            else
            {
                return Ok("Invalid");
            }
        }        

        //to delete a cut
        [Authorize]
        [HttpDelete]
        [Route("api/stones/cut")]
        public IHttpActionResult StoneCutDelete(int id)
        {
            // An unknown id makes Remove fail and the catch reports "Invalid"; the same happens
            // when the delete cannot be saved.
            StoneCut stoneCut = db.StoneCuts.Find(id);
            try
            {
                db.StoneCuts.Remove(stoneCut);
                db.SaveChanges();
            }
            catch (Exception)
            {
                return Ok("Invalid");
            }
            return Ok("Successfull");

        }

        //to get all clearities
        [Authorize]
        [HttpGet]
        [Route("api/stones/clearity")]
        public HttpResponseMessage StoneClearityList()
        {
            // Clarities are listed alphabetically by ClearityName with no filtering.
            var stoneClearity = db.StoneClearities.OrderBy(b => b.ClearityName).ToList();
            foreach (var item in stoneClearity)
            {
                // The usage flag is set the same way as for colors and cuts, keyed on ClearityId.
                int? record = db.StoneDetails.Where(a => a.ClearityId == item.ClearityId).Select(a => a.ClearityId).FirstOrDefault();
                if (record != null && record != 0)
                {
                    item.isItemUsed = true;
                }
                else
                {

                    int? record2 = db.SalesStoneDetails.Where(a => a.ClearityId == item.ClearityId).Select(a => a.ClearityId).FirstOrDefault();
                
                    if (record2 != null && record2 != 0)
                    {
                        item.isItemUsed = true;
                    }
                    else
                    {
                        item.isItemUsed = false;
                    }
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, stoneClearity);

        }

        //to save or update stone clearity
        [Authorize]
        [HttpPost]
        [Route("api/stones/clearity")]
        public IHttpActionResult PostStoneClearity(StoneClearity stoneClearity)
        {
            if (stoneClearity != null)
            {
                // The duplicate check compares the exact name against every clarity row.
                bool isexist = db.StoneClearities.Any(s => s.ClearityName == stoneClearity.ClearityName);
                if (stoneClearity.update > -1) //when new record is inserted
                {
                    if (!isexist)
                    {
                        db.StoneClearities.Add(stoneClearity);
                        db.SaveChanges();
                        return Ok("SuccessfullSave");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }
                }
                else // when need to edit an existing record
                {
                    // An unchanged name on the same ClearityId, or a name no row holds, lets the
                    // update through.
                    if (db.StoneClearities.Any(s => s.ClearityName == stoneClearity.ClearityName && s.ClearityId == stoneClearity.ClearityId) || (!isexist))
                    {
                        db.Entry(stoneClearity).State = EntityState.Modified;
                        db.SaveChanges();
                        return Ok("SuccessfullUpdate");
                    }
                    else
                    {
                        return Ok("duplicate");
                    }
                }
            }
            else
            {
                return Ok("Invalid");
            }
        }                  

        // to delete a Clearity
        [Authorize]
        [HttpDelete]
        [Route("api/stones/clearity")]
        public IHttpActionResult StoneClarityDelete(int id)
        {
            // Deletion follows the same pattern as the other lookups: an unknown id or a rejected
            // save returns "Invalid", and success returns "Successfull".
            StoneClearity stoneClearity = db.StoneClearities.Find(id);
            try
            {
                db.StoneClearities.Remove(stoneClearity);
                db.SaveChanges();
            }
            catch (Exception)
            {
                return Ok("Invalid");
            }
            return Ok("Successfull");

        }





    }
}
