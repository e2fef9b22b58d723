/*
 * Serves the error page that the exception handler shows outside Development.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using AppOne.Models;

namespace AppOne.Controllers
{
    public class HomeController : Controller
    {
        public IActionResult Error()
        {
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
