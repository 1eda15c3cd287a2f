/*
 * Names one printer together with its print queue, its input bin and whether it prints in colour.
 */
namespace DataModel.Models
{
    public class Printer
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string PrintQueueName { get; set; }

        public string InputBin { get; set; }

        public bool PrintColors { get; set; }
    }
}
