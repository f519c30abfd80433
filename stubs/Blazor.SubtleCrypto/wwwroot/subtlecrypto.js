// Stand-in for the Blazor.SubtleCrypto NuGet package's script (not the real library), written for the RenbeNor project.
// ES module imported by ICryptoService: AES-256-GCM through crypto.subtle, key derived from the configured
// Key string with PBKDF2-SHA-256. Output: base64 of (12-byte IV || ciphertext with 16-byte tag).

const SALT = "RenbeNor.Blazor.SubtleCrypto";
const ITERATIONS = 100000;
const IV_LENGTH = 12;
const keys = new Map();

function deriveKey(secret) {
    let key = keys.get(secret);
    if (!key) {
        const encoder = new TextEncoder();
        key = crypto.subtle.importKey("raw", encoder.encode(secret), "PBKDF2", false, ["deriveKey"])
            .then(material => crypto.subtle.deriveKey(
                { name: "PBKDF2", salt: encoder.encode(SALT), iterations: ITERATIONS, hash: "SHA-256" },
                material,
                { name: "AES-GCM", length: 256 },
                false,
                ["encrypt", "decrypt"]));
        key.catch(() => keys.delete(secret));
        keys.set(secret, key);
    }
    return key;
}

function toBase64(bytes) {
    let binary = "";
    const chunk = 0x8000;
    for (let i = 0; i < bytes.length; i += chunk) {
        binary += String.fromCharCode.apply(null, bytes.subarray(i, i + chunk));
    }
    return btoa(binary);
}

function fromBase64(text) {
    const binary = atob(text);
    const bytes = new Uint8Array(binary.length);
    for (let i = 0; i < binary.length; i++) bytes[i] = binary.charCodeAt(i);
    return bytes;
}

export async function encrypt(secret, plainText) {
    const key = await deriveKey(secret);
    const iv = crypto.getRandomValues(new Uint8Array(IV_LENGTH));
    const cipher = new Uint8Array(await crypto.subtle.encrypt({ name: "AES-GCM", iv: iv }, key, new TextEncoder().encode(plainText)));
    const out = new Uint8Array(iv.length + cipher.length);
    out.set(iv, 0);
    out.set(cipher, iv.length);
    return toBase64(out);
}

export async function decrypt(secret, cipherText) {
    const key = await deriveKey(secret);
    const bytes = fromBase64(cipherText);
    if (bytes.length <= IV_LENGTH) throw new Error("Not a valid encrypted value.");
    const plain = await crypto.subtle.decrypt({ name: "AES-GCM", iv: bytes.subarray(0, IV_LENGTH) }, key, bytes.subarray(IV_LENGTH));
    return new TextDecoder().decode(plain);
}
