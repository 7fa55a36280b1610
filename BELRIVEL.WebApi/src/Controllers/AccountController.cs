/*
 * Exposes account operations under api/Account as thin HTTP endpoints. Each action hands its bound
 * input straight to the AccountService supplied by the base controller and returns whatever that
 * service produces. Only login, register and ResetPassword carry AllowAnonymous; the other actions
 * have no such marker.
 */
using System;
using System.Threading.Tasks;
using Valrelio.Domain;
using BELRIVEL.Application.Controller;
using Valrelio.Entity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace BELRIVEL.WebApi.Controllers
{
    /// <summary>
    /// The [controller] token resolves to Account, so for example the login action answers POST
    /// api/Account/login.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class AccountController : WebApiBaseController<AccountService>
    {

        [HttpGet("index")]
        public string Index()
        {
            // Returns a fixed literal without touching the service.
            return "123";
        }

        /// <summary>
        /// The DTO binds from the JSON request body, as ApiController infers for complex types. A
        /// completed Task action answers with an empty body.
        /// </summary>
        [HttpPost("login")]
        [AllowAnonymous]
        public async Task Login(LoginInputDto model)
        {
            await Service.Login(model);
        }

        [HttpGet("getidentity")]
        public UserIdentity GetIdentity()
        {
            return Service.GetIdentity();
        }

        [HttpPost("register")]
        [AllowAnonymous]
        public async Task Register(RegisterInputDto param)
        {
            await Service.Register(param);
        }

        /// <summary>
        /// flag falls back to false when the query string omits it. userName and code are also read
        /// from the query string.
        /// </summary>
        [HttpGet("CheckVerificationCode")]
        public bool CheckVerificationCode(string userName, string code, bool flag = false)
        {
            return Service.CheckVerificationCode(userName, code, flag);
        }

        [HttpGet("verify")]
        public async Task<string> Verify(string userName, string token)
        {
            return await Service.Verify(userName, token);
        }

        [HttpPost("ChangePasswordAsync")]
        public async Task ChangePasswordAsync(ChangePwdInputDto model)
        {
             await Service.ChangePasswordAsync(model);
        }

        /// <summary>
        /// Although this is a POST, userName is a simple type and so binds from the query string,
        /// not the body.
        /// </summary>
        [HttpPost("ResendEmail")]
        public string ResendEmail(string userName)
        { 
             return Service.ResendEmail(userName);
        }

        /// <summary>
        /// type binds from the {type} route segment, so POST api/Account/Retrieve/2 gives type 2,
        /// while userName comes from the query string. A non-integer segment produces a model-state
        /// error.
        /// </summary>
        [HttpPost("Retrieve/{type}")]
        public string Retrieve(string userName, int type)
        {
            return Service.Retrieve(userName, type);
        }

        [HttpPost("ResetPassword")]
        [AllowAnonymous]
        public async Task ResetPassword(ResetPwdInputDto resetPwdEx)
        {
          await Service.ResetPassword(resetPwdEx);
        }

        [HttpGet("Profile")]
        public ProfileOutputDto Profile()
        {
            return Service.Profile();
        }

        /// <summary>
        /// Accepts and returns the User entity itself rather than a DTO, so every bound property
        /// reaches the service.
        /// </summary>
        [HttpPost("SaveUser")]
        public User SaveUser(User model)
        {
            return Service.SaveUser(model);
        }

        /// <summary>
        /// A void action answers with an empty body.
        /// </summary>
        [HttpPost("LogOff")]
        public void LogOff()
        {
            Service.LogOff();
        }

        [HttpPost("VerifyThirdPartToken")]
        public async Task<bool> VerifyThirdPartToken(VerifyTokenInputDto dto)
        {
            return await Service.VerifyThirdPartToken(dto);
        }

        [HttpPost("BindAccount")]
        public async Task<string> BindAccount(BindAccountInputDto dto)
        {
            return await Service.BindAccount(dto);
        }
    }
}
