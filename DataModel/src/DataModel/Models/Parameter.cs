/*
 * Stores one named setting as a byte array. The name is required, at most 250 characters and
 * unique across rows, and the value goes into an unbounded image column.
 */
namespace DataModel.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable]
    public class Parameter
    {
        public int Id { get; set; }

        [Required]
        [MaxLength(250)]
        [Index(IsUnique = true)]
        public string ParameterName { get; set; }

        [Column(TypeName = "image")]
        [MaxLength]
        public byte[] SerializedValue { get; set; }
    }
}
