using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAPI.Tests
{
    public class UsersTests
    {
        [Fact]
        public void J01_Login()
        {
            // https only: the same grant over http gets no token
            Assert.Equal(HttpStatusCode.BadRequest, Api.TokenResponse(Api.Http, Api.User, Api.Password).StatusCode);
            Assert.Contains("invalid_grant", Api.TokenResponse(Api.Https, Api.User, "wrong").Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Get, "api/GetKaratMasters", anonymous: true).Status);
            Assert.Equal(HttpStatusCode.OK, Api.Send(HttpMethod.Get, "api/GetKaratMasters").Status);
            Assert.Contains("loggedOut", Api.Get("api/logOut").ToString());
        }
    }
}
