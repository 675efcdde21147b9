/*
 * Exposes authenticated HTTP endpoints that read and write countries, states and cities through
 * one Entity Framework context held by the controller. Write actions upsert the posted entity by
 * its key and save at once, upper-casing state and city names first. Read actions either return a
 * whole entity looked up by id or project lists into anonymous objects that nest the parent state
 * and country through key lookups rather than navigation properties. The cityList action filters
 * cities by country in memory after loading every city.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BusinesEntities;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    [Authorize]
    public class CountriesController : ApiController
    {
        /// <summary>
        /// Every action in this controller reads and saves through this one context.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpPost]
        [Route("api/Countries/addCountry")]
        public HttpResponseMessage AddCountry(Country country)
        {
            // A missing body binds to null and is answered with 400 before the database is
            // touched.
            if (country == null)
            {
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, new { status = "Invalid data" });
            }
            // AddOrUpdate matches on id, so a posted id already stored overwrites that row and any
            // other id is inserted; nothing is written until SaveChanges.
            db.Countries.AddOrUpdate(c => c.id, country);
            db.SaveChanges();

            return this.Request.CreateResponse(HttpStatusCode.OK,
                                               new { status = "SuccessfullSave" });
        }

        [Authorize]
        [HttpGet]
        [Route("api/Countries/countriesList")]
        public HttpResponseMessage getCountries()
        {
            // Only id and Name are projected, so no other country columns are sent in the list.
            var list = (from c in db.Countries
                        select new
                        {
                            id = c.id,
                            Name = c.Name
                        }).ToList();

            return this.Request.CreateResponse(HttpStatusCode.OK,
                               list);
        }

        [Authorize]
        [HttpGet]
        [Route("api/Countries/getcountry")]
        public HttpResponseMessage getCountry(int id)
        {
            // When no country has this id the response is still 200, with a null body.
            var country = db.Countries.Where(a => a.id == id).FirstOrDefault();
            return this.Request.CreateResponse(HttpStatusCode.OK,
                                   country);
        }

        [Authorize]
        [HttpGet]
        [Route("api/Countries/statesList")]
        public HttpResponseMessage getStates()
        {
            // The nested country comes from a correlated subquery on CountryId that carries only
            // Name and CountryCode; a state with no matching country gets a null Country.
            var list = (from it in db.States
                        select new
                        {
                            Id = it.Id,
                            Name = it.Name,
                            CountryId = it.CountryId,
                            Country = db.Countries.Where(cn => it.CountryId == cn.id).Select(cn=> new {Name = cn.Name,CountryCode = cn.CountryCode}).FirstOrDefault()
                        }).ToList();

            return this.Request.CreateResponse(HttpStatusCode.OK,
                               list);
        }

        [Authorize]
        [HttpGet]
        [Route("api/Countries/getstate")]
        public HttpResponseMessage getState(int id)
        {
            var state = db.States.Where(a => a.Id == id).FirstOrDefault();
            return this.Request.CreateResponse(HttpStatusCode.OK,
                                   state);
        }

        [Authorize]
        [HttpGet]
        [Route("api/Countries/stateList")]
        public HttpResponseMessage States(int? id = null)
        {
            // The CountryId filter runs in memory after the full projected list is loaded, so
            // every state and its country are read before filtering.
            var list = (from it in db.States
                        select new
                        {
                            Id = it.Id,
                            Name = it.Name,
                            CountryId = it.CountryId,
                            Country = db.Countries.Where(cn => it.CountryId == cn.id).Select(cn => new { Name = cn.Name, CountryCode = cn.CountryCode }).FirstOrDefault()
                        }).ToList().Where(a => a.CountryId == id).ToList();

            return this.Request.CreateResponse(HttpStatusCode.OK,
                               list);
        }

        [Authorize]
        [HttpPost]
        [Route("api/Countries/addState")]
        public HttpResponseMessage AddState(State state)
        {
            if (state == null)
            {
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, new { status = "Invalid data" });
            }
            // A zero CountryId is taken from the nested Country object posted with the state.
            if (state.CountryId == 0)
            {
                state.CountryId = state.Country.id;
            }
            // Names are stored upper-cased, so "texas" is saved as "TEXAS".
            state.Name = state.Name.ToUpper();
            db.States.AddOrUpdate(c => c.Id, state);
            db.SaveChanges();

            return this.Request.CreateResponse(HttpStatusCode.OK, new { status = "SuccessfullSave" });
        }
        
        [Authorize]
        [HttpGet]
        [Route("api/Countries/citiesList")]
        public HttpResponseMessage getCities()
        {
            // Each city carries its state, and that state carries its country, both resolved by
            // key through nested subqueries that yield null when no row matches.
            var list = (from it in db.Cities
                        select new
                        {
                            CityId = it.CityId,
                            CityName = it.CityName,
                            StateId = it.StateId,
                            CreatedOn = it.CreatedOn,
                            State = db.States.Where(c => c.Id == it.StateId).Select(c=> new { Name = c.Name, CountryId = c.CountryId, Country = db.Countries.Where(cn=> c.CountryId == cn.id).Select(cn=> new { Name = cn.Name, CountryCode = cn.CountryCode }).FirstOrDefault()}).FirstOrDefault()
                        }).ToList();

            return this.Request.CreateResponse(HttpStatusCode.OK,
                               list);
        }

        [Authorize]
        [HttpGet]
        [Route("api/Countries/getcity")]
        public HttpResponseMessage getCity(int id)
        {
            var city = db.Cities.Where(a => a.CityId == id).FirstOrDefault();
            return this.Request.CreateResponse(HttpStatusCode.OK,
                                   city);
        }

        [Authorize]
        [HttpGet]
        [Route("api/Countries/cityList")]
        public HttpResponseMessage Cities(int? id = null)
        {
            // Loads the states of the requested country and fills each one's Country by key.
            var states = db.States.Where(a =>a.CountryId == id).ToList();

            if (states!=null)
            {
                foreach (var item in states)
                {
                    item.Country = db.Countries.Where(a => a.id == item.CountryId).SingleOrDefault();
                }
            }

            // j is the index of the last state; a city that reaches it without matching any state
            // is dropped.
            var j = states.Count;
            j--;
            var cities = db.Cities.ToList();
            // A second load of all cities becomes the returned list, so cities can be iterated
            // while entries are removed from citiesList.
            var citiesList = db.Cities.ToList();
            // With no states, the result is emptied here, because the inner loop below never runs
            // and would remove nothing.
            if (states.Count == 0)
            {
                citiesList.Clear();
            }
            foreach (var item in cities)
            {
                if (states != null)
                {
                    foreach (var s in states)
                    {
                        // With states 3 and 7 (j = 1), a city in state 7 misses 3 at index 0, then
                        // matches 7, gets its State and stops; a city in state 5 misses 3, then
                        // misses 7 at index 1, which equals j, and is removed.
                        if (item.StateId == s.Id)
                        {
                            item.State = db.States.Where(a => a.Id == item.StateId).SingleOrDefault();
                            break;
                        }
                        else if (states.IndexOf(s) == j)
                        {
                            citiesList.Remove(item);
                        }
                    }
                }
            }

            return this.Request.CreateResponse(HttpStatusCode.OK,
                               citiesList);
        }

        [Authorize]
        [HttpPost]
        [Route("api/Countries/addCity")]
        public HttpResponseMessage AddCity(City city)
        {
            if (city == null)
            {
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, new { status = "Invalid data" });
            }
            // As with states, the city name is upper-cased before the upsert on CityId.
            city.CityName = city.CityName.ToUpper();
            db.Cities.AddOrUpdate(c => c.CityId, city);
            db.SaveChanges();

            return this.Request.CreateResponse(HttpStatusCode.OK, new { status = "SuccessfullSave" });
        }
    }
}
