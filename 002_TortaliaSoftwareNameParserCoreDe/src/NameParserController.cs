using System;
using Microsoft.AspNetCore.Mvc;
using TortaliaSoftware.NameParser;

namespace TortaliaSoftware.NameParserCoreDemo.Controllers
{
    /// <summary>
    /// This controller is the front end of the name parser
    /// </summary>
    public class NameParserController : Controller
    {
        /// <summary>
        /// Display the main form
        /// </summary>
        [HttpGet]
        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Parse the name in the View Model and return the parsed parts in the View Model
        /// </summary>
        [HttpPost]
        public IActionResult Index(Models.NameParserViewModel model)
        {
            if (ModelState.IsValid)
            {
                NameParserLogic nameParser;

                try
                {
                    // Construction may throw for the given user name and licence key; any
                    // exception ends the request here.
                    nameParser = new NameParserLogic(model.UserName, model.LicenseKey);
                }
                catch (Exception ex)
                {
                    model.FirstName = ex.Message;
                    // Cleared so the error message set in FirstName is the value displayed, not the
                    // posted one.
                    ModelState.Clear();
                    return View(model);
                }

                NameParts nameParts = nameParser.ParseName(model.Name, false);

                model.Rank = nameParts.Rank;
                model.Honorific = nameParts.Honorific;
                model.FirstName = nameParts.FirstName;
                model.LastName = nameParts.LastName;
                model.MiddleName = nameParts.MiddleName;
                model.Suffix = nameParts.Suffix;
                model.IsMale = nameParts.IsMale;
                model.CompanyName = nameParts.CompanyName;
                model.SpouseFirstName = nameParts.SpouseFirstName;
                model.SpouseIsMale = nameParts.SpouseIsMale;
                model.IsMarried = nameParts.IsMarried;

                // Clear ModelState, or the form fields show the values that were posted instead of
                // the parsed parts just set on the model.
                ModelState.Clear();

                return View(model);
            }
            else
            {
                return View();
            }
        }
    }
}
