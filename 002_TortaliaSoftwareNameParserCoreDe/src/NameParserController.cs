using System;
using TortaliaSoftware.NameParser;

namespace TortaliaSoftware.NameParserCoreDemo.Controllers
{
    /// <summary>
    /// This controller is the front end of the name parser
    /// </summary>
    public class NameParserController : Microsoft.AspNetCore.Mvc.Controller
    {
        /// <summary>
        /// Display the main form
        /// </summary>
        [Microsoft.AspNetCore.Mvc.HttpGet]
        public Microsoft.AspNetCore.Mvc.IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Parse the name in the View Model and return the parsed parts in the View Model
        /// </summary>
        [Microsoft.AspNetCore.Mvc.HttpPost]
        public Microsoft.AspNetCore.Mvc.IActionResult Index(Models.NameParserViewModel model)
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
                    // Cleared for the same reason, so the error message set in FirstName is the
                    // value displayed.
                    ModelState.Clear();
                    return View(model);
                }

                NameParts nm = nameParser.ParseName(model.Name, false);

                model.Rank = nm.Rank;
                model.Honorific = nm.Honorific;
                model.FirstName = nm.FirstName;
                model.LastName = nm.LastName;
                model.MiddleName = nm.MiddleName;
                model.Suffix = nm.Suffix;
                model.IsMale = nm.IsMale;
                model.CompanyName = nm.CompanyName;
                model.SpouseFirstName = nm.SpouseFirstName;
                model.SpouseIsMale = nm.SpouseIsMale;
                model.IsMarried = nm.IsMarried;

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
